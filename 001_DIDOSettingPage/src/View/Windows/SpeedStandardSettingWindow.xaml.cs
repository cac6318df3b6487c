/*
 * Modal dialog that edits one integer standard value: the caller passes the current value, the
 * XAML edits it through binding, and the two buttons end ShowDialog with true or false.
 */
using System.ComponentModel;
using System.Windows;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// SpeedStandardSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SpeedStandardSettingWindow : Window, INotifyPropertyChanged
    {
        private int _standardVal;

        public SpeedStandardSettingWindow(int iStandardVal)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            // The XAML binds to StandardVal on this window itself.
            DataContext = this;
            StandardVal = iStandardVal;
        }

        public int StandardVal
        {
            get { return _standardVal; }
            set
            {
                _standardVal = value;
                // Raised on every set, so the bound field refreshes.
                OnPropertyChanged("StandardVal");
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed after the null check cannot make the call
            // fail.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
