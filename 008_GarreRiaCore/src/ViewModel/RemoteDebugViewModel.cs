/*
 * Backs the remote debug window. It owns a PersonListViewModel linked back to itself, forwards
 * room info and leave requests to it, and forwards RemoteDebugBreak to whatever window is stored
 * in OwnerWindow. On construction it copies the logged-in user's name. It then queries the expert
 * list for that user and writes "applicant" or "expert" into the shared login info as the user's
 * role.
 */
using System.Collections.Generic;
using GarreRia.Core.Utility;
using GarreRia.Core.Model;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.Communication;
using GarreRia.Core.Interface;
using GarreRia.Core.Window;

namespace GarreRia.Core.ViewModel
{
    internal class RemoteDebugViewModel : ViewModelBase
    {
        //用户名
        private string _userName;
        private readonly PersonListViewModel _personListViewModel;

        /// <summary>
        /// Set from outside after construction; until then RemoteDebugBreak does nothing.
        /// </summary>
        public RemoteDebugWindow OwnerWindow = null;

        #region ctor

        public RemoteDebugViewModel()
        {
            _personListViewModel = new PersonListViewModel();
            // The person list gets this instance right after it is created, before SetRoomInfo or
            // LeaveRoom can reach it.
            _personListViewModel.SetRemoteDebugViewModel(this);

            if (WSCommunication.Instance!=null)
            {
                var loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo!=null)
                {
                    UserName = loginInfo.UserName;
                }
            }

            //查询人员角色
            QueryUserRole();
        }


        #endregion

        #region properties

        public string UserName
        {
            get { return _userName; }
            // Notification is skipped when the value is unchanged, and the event name comes from
            // the PropertyName constants below.
            set
            {
                if (_userName == value)
                {
                    return;
                }
                _userName = value;
                OnPropertyChanged(PropertyName.UserName);
            }
        }

        public PersonListViewModel PersonListViewModel
        {
            get { return _personListViewModel; }
        }

        #endregion

        #region public functions

        public void SetRoomInfo(object roomInfo)
        {
            if (_personListViewModel != null)
            {
                // A roomInfo that is not a RoomInfo reaches the list as null.
                _personListViewModel.SetRoomInfo(roomInfo as RoomInfo);
            }
        }

        public void LeaveRoom()
        {
            if (_personListViewModel!=null)
            {
                PersonListViewModel.LeaveRoom(true);
            }
        }

        public void RemoteDebugBreak()
        {
            if (OwnerWindow!=null)
            {
                OwnerWindow.RemoteDebugBreak();
            }
        }
        #endregion

        /// <summary>
        /// Reuses the expert-list request, filtered by the user's own uid rather than by a product
        /// line, to learn whether this user is registered as an expert.
        /// </summary>
        private void QueryUserRole()
        {
            LoginDataInfo info = WSCommunication.Instance.LoginInfo;
            if (info == null)
            {
                return;
            }

            Dictionary<string, string> dictParams = new Dictionary<string, string>
            {
                {"sid", info.SID},
                {"page", "1"},
                {"rows", "50"},
                {"uid", info.UserId}
            };
            string requestParams = Helper.GroupGetUrlParams(dictParams);
            HttpClient httpClient = new HttpClient();
            string result = httpClient.DoGet("http://debug-portal.example:8000/api/rd/rfid/expert/list", requestParams);
            Helper.TraceInfo("Debug", result);
            //解析
            ParseJsonGetUserRole(result);
        }

        private void ParseJsonGetUserRole(string jsonMsg)
        {
            // The reply has the same shape as the product-expert query, so the same parser type
            // serves both.
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeGetProductExpert);
            if (dataParser != null)
            {
                GetProductExpertInfo productExpertInfo = (GetProductExpertInfo)dataParser.ParseResponseString(jsonMsg);
                if (productExpertInfo.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"GetProductLineExpert\" failed!");
                    return;
                }

                var loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo!=null)
                {
                    // Only the total count decides the role: Total 0 gives "applicant", and any
                    // other value, say 3, gives "expert". An error reply returns earlier and
                    // leaves UserRole unchanged.
                    loginInfo.UserRole = productExpertInfo.Data.Total == 0 ? "applicant" : "expert";
                }
            }
        }

        private static class PropertyName
        {
            public const string UserName = "UserName";
        }
    }
}
