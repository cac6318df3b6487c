/*
 * Backs the login form with a user id and two mutually exclusive flags that read one stored
 * UserType, starting with an empty id and the domain type; setters raise change notifications
 * through ViewModelBase.
 */
using ObvaTo.Core.Model;

namespace ObvaTo.Core.ViewModel
{
    internal class LoginViewModel : ViewModelBase
    {
        private string _userId;
        private UserType _userType;

        private static class PropertyName
        {
            public const string UserId = "UserId";
            public const string ADDomainUserType = "ADDomainUserType";
            public const string PlatformUserType = "PlatformUserType";
        }

        public LoginViewModel()
        {
            _userId = "";
            _userType = UserType.UserTypeADDomain;
        }

        public string UserId
        {
            get { return _userId; }
            set
            {
                // Equal values return early, so binding echoes raise no notification.
                if (_userId == value)
                {
                    return;
                }

                _userId = value;
                OnPropertyChanged(PropertyName.UserId);
            }
        }

        public bool ADDomainUserType
        {
            get { return _userType == UserType.UserTypeADDomain; }
            set
            {
                var preValue = _userType == UserType.UserTypeADDomain;
                if (preValue == value)
                {
                    return;
                }

                // Only true changes the stored type; false leaves it unchanged yet still raises
                // the notification, so the type moves off domain only when PlatformUserType is set
                // to true.
                if (value)
                {
                    _userType = UserType.UserTypeADDomain;
                }

                OnPropertyChanged(PropertyName.ADDomainUserType);
            }
        }

        public bool PlatformUserType
        {
            get { return _userType == UserType.UserTypePlatform; }
            set
            {
                var preValue = _userType == UserType.UserTypePlatform;
                if (preValue == value)
                {
                    return;
                }

                // Mirror of ADDomainUserType: false alone does not switch the type back to domain.
                if (value)
                {
                    _userType = UserType.UserTypePlatform;
                }

                OnPropertyChanged(PropertyName.PlatformUserType);
            }
        }
    }
}
