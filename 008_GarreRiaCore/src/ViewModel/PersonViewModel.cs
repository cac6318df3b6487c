/*
 * View-model for one member of a debug-room person list, bound through change notifications. Each
 * setter raises its own property and also the display properties derived from it, because those
 * have no setters of their own. The Command receives "Request" or "Leave" from the view. Request
 * marks this person as selected on the WSCommunication singleton and asks the parent
 * PersonListViewModel for assistance, while Leave asks the parent to leave the room.
 */
using System.Windows;
using GarreRia.Core.Communication;
using GarreRia.Core.Utility;
using PersonDataInfo = GarreRia.Core.Communication.Data.PersonDataInfo;

namespace GarreRia.Core.ViewModel
{
    internal class PersonViewModel : ViewModelBase
    {
        private string _userName;
        private bool _creator;
        private string _role;
        private string _status;
        private readonly ViewModelBase _parent;
        private System.Windows.Input.ICommand _command;
        /// <summary>
        /// Starts true, so a new instance shows Leave and hides Request until the owner sets it
        /// false.
        /// </summary>
        private bool _isCurrentUser = true;

        /// <summary>
        /// 状态。
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                // Equal values return early, so a repeated assignment raises no change
                // notification. The other setters follow the same rule.
                if (_status == value)
                {
                    return;
                }

                _status = value;
                OnPropertyChanged(PropertyName.Status);
            }
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="parent">父View-Model。</param>
        public PersonViewModel(ViewModelBase parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// 命令。
        /// </summary>
        public System.Windows.Input.ICommand Command
        {
            get
            {
                // Created on first read and cached. It has no predicate, so CanExecute is always
                // true and the view never disables it.
                return _command ?? (_command = new RelayCommand<string>(ExecuteCommand));
            }
        }

        /// <summary>
        /// 用户名。
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                if (_userName == value)
                {
                    return;
                }

                _userName = value;
                OnPropertyChanged(PropertyName.UserName);
                // ViewName is built from the user name, so its bindings must refresh too.
                OnPropertyChanged(PropertyName.ViewName);
            }
        }

        /// <summary>
        /// 是否是创建者。
        /// </summary>
        public bool Creator
        {
            get
            {
                return _creator;
            }

            set
            {
                if (_creator == value)
                {
                    return;
                }

                _creator = value;
                OnPropertyChanged(PropertyName.Creator);
                OnPropertyChanged(PropertyName.ViewName);
            }
        }

        /// <summary>
        /// 显示的用户名。
        /// </summary>
        
        public string ViewName
        {
            get
            {
                // With user name "abc" and Creator true this gives "abc (创建者) ". With a null name
                // it gives only the suffix, because string concatenation treats null as empty.
                string name = _userName;
                if (_creator)
                {
                    name += " (创建者) ";
                }

                return name;
            }
        }

        /// <summary>
        /// 用户角色。
        /// "expert":"远程专家"
        ///　"onSitePersonnel":"现场人员"
        /// </summary>
        public string Role
        {
            get
            {
                return _role;
            }

            set
            {
                if (_role == value)
                {
                    return;
                }

                _role = value;
                OnPropertyChanged(PropertyName.Role);
                OnPropertyChanged(PropertyName.ViewRole);
            }
        }

        /// <summary>
        /// 显示的用户角色。
        /// </summary>
        public string ViewRole
        {
            get {

                // Only the exact, case-sensitive value "expert" selects the expert label; null or
                // any other role gets the on-site label. FindResource throws when the key is
                // missing.
                if (_role == "expert") //remote expert
                {
                    return (string)Application.Current.FindResource("lableExperts");
                }
                return (string)Application.Current.FindResource("labelOnSitePersonnel");  // onSitePersonnel
            }
        }

        /// <summary>
        /// 用户id。
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 设备。
        /// <br>"PC_S系统专家平台"、"Android"、"Web"、"Ios"</br>
        /// </summary>
        public string Platform { get; set; }

        /// <summary>
        /// 是否是当前登录用户。
        /// </summary>
        public bool IsCurrentUser
        {
            get
            {
                return _isCurrentUser;
            }

            set
            {
                if (_isCurrentUser == value)
                {
                    return;
                }

                _isCurrentUser = value;
                OnPropertyChanged(PropertyName.IsCurrentUser);
                // Both visibility flags are derived from IsCurrentUser and must refresh with it.
                OnPropertyChanged(PropertyName.RequestVisible);
                OnPropertyChanged(PropertyName.LeaveVisible);
            }
        }

        /// <summary>
        /// Always the opposite of LeaveVisible, so exactly one of the two actions is shown.
        /// </summary>
        public bool RequestVisible
        {
            get
            {
                return !_isCurrentUser;
            }
        }

        public bool LeaveVisible
        {
            get
            {
                return _isCurrentUser;
            }
        }

        /// <summary>
        /// Goes through the same checks as the Request command, including the refusal for the
        /// current user.
        /// </summary>
        public void AutoRequest()
        {
            Request();
        }

        private void ExecuteCommand(string parameter)
        {
            // Case-sensitive match; an unknown or null parameter does nothing.
            if (string.CompareOrdinal(parameter, "Request") == 0)
            {
                Request();
            }

            if (string.CompareOrdinal(parameter, "Leave") == 0)
            {
                Leave();
            }
        }

        private void Request()
        {
            // A user cannot request assistance from themselves, so a message is shown and nothing
            // is sent.
            if (IsCurrentUser)
            {
                MessageBox.Show((string)Application.Current.FindResource("msgCannotOperateOnMyself"));
                return;
            }

            // Set before RequestAssistance runs, so the selection is already in place during that
            // call. It is set even when the parent is not a PersonListViewModel.
            WSCommunication.Instance.SelectPersonViewModel = this;
            var personList = _parent as PersonListViewModel;
            personList?.RequestAssistance();
        }

        private void Leave()
        {
            // Only the current user can leave; for anyone else the call returns without doing
            // anything.
            if (!IsCurrentUser)
            {
                return;
            }

            var personList = _parent as PersonListViewModel;
            personList?.LeaveRoom(false);
        }

        /// <summary>
        /// Names passed to OnPropertyChanged. Each must equal its property name exactly, or
        /// bindings to that property won't refresh.
        /// </summary>
        private static class PropertyName
        {
            public const string UserName = "UserName";
            public const string Creator = "Creator";
            public const string ViewName = "ViewName";
            public const string Role = "Role";
            public const string ViewRole = "ViewRole";
            public const string Status = "Status";
            public const string IsCurrentUser = "IsCurrentUser";
            public const string RequestVisible = "RequestVisible";
            public const string LeaveVisible = "LeaveVisible";
        }
    }
}
