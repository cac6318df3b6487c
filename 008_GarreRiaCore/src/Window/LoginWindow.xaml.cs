/*
 * Runs a modal login dialog. The constructor centers the window and binds a LoginViewModel
 * prefilled with the given user id. OK and Cancel set DialogResult to true or false and close,
 * which becomes ShowDialog's result. After that, GetLoginInfo reads the user id from the view
 * model and the password from the PasswordBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarreRia.Core.Utility;
using GarreRia.Core.Model;
using GarreRia.Core.ViewModel;
using GarreRia.Core.Communication;
using System.Windows.Threading;

namespace GarreRia.Core.Window
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : System.Windows.Window
    {
        private readonly LoginViewModel _viewModel;
 
        public LoginWindow(string defaultUserId)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _viewModel = new LoginViewModel { UserId = defaultUserId };
            DataContext = _viewModel;
        }

        internal LoginDataInfo GetLoginInfo()
        {
            // If _viewModel were null this would return an empty LoginDataInfo, but the
            // constructor always sets it.
            LoginDataInfo info = new LoginDataInfo();
            if (_viewModel != null)
            {
                // The SecurePassword is copied to an unmanaged BSTR and then to a managed string,
                // and the BSTR is zeroed and freed right after.
                System.IntPtr pass= System.Runtime.InteropServices.Marshal.SecureStringToBSTR(passwordBoxPassword.SecurePassword); 
                string strpass = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(pass);
                System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(pass);
                info.UserId =_viewModel.UserId;
                info.Password = strpass;
                // Every login built here is marked as an AD-domain user.
                info.UserType =UserType.UserTypeADDomain;
            }
            return info;
        }

        private void OnClick_OK(object sender, RoutedEventArgs e)
        {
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
