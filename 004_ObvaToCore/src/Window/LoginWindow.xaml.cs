/*
 * Code-behind for the login dialog: it shows a prefilled user id, binds the view model as data
 * context, and on OK or Cancel sets DialogResult and closes; GetLoginInfo then gathers id,
 * password and user type.
 */
using System.Windows;
using ObvaTo.Core.Model;
using ObvaTo.Core.ViewModel;

namespace ObvaTo.Core.Window
{
    public  partial class LoginWindow
    {
        private readonly LoginViewModel _viewModel;

        public LoginWindow(string defaultUserId)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _viewModel = new LoginViewModel
            {
                UserId = defaultUserId
            };

            DataContext = _viewModel;
        }

        internal LoginDataInfo GetLoginInfo()
        {
            var loginInfo = new LoginDataInfo();

            if (_viewModel != null)
            {
                // The password box's secure string is copied into an unmanaged BSTR, then into an
                // ordinary managed string.
                var pwd = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(passwordBoxPassword.SecurePassword);
                var str = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(pwd);

                loginInfo.UserId = _viewModel.UserId;
                loginInfo.Password = str;
                // Any state other than the domain flag maps to Platform.
                loginInfo.UserType = _viewModel.ADDomainUserType
                    ? UserType.UserTypeADDomain : UserType.UserTypePlatform;
            }

            return loginInfo;
        }

        private void OnClick_OK(object sender, RoutedEventArgs e)
        {
            // DialogResult tells the caller which button closed the dialog.
            DialogResult = true;
            Close();
        }

        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
