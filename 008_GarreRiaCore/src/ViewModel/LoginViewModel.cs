/*
 * Holds the login user id for data binding and raises a property-changed notification only when
 * the value actually changes.
 */
using GarreRia.Core.Communication;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// 主界面
    /// </summary>
    class LoginViewModel : ViewModelBase
    {
        private static class PropertyName
        {
            public const string UserId = "UserId";
        }

        #region Fields
        string _userId;
        #endregion

        #region Ctor

        public LoginViewModel()
        {
            // Starts as an empty string rather than null.
            _userId = "";
        }

        #endregion

        #region Properties

        public string UserId
        {
            get { return _userId; }
            set
            {
                if (_userId == value) return;

                _userId = value;
                OnPropertyChanged(PropertyName.UserId);
            }
        }

        #endregion
    }
}
