/*
 * Modal dialog that edits one dead-area value: the caller passes the current value, the XAML edits
 * it through binding, and the two buttons end ShowDialog with true or false.
 */
using System.ComponentModel;
using System.Windows;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// DeadAreaSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeadAreaSettingWindow : Window, INotifyPropertyChanged
    {
        private double _deadAreaVal;

        public DeadAreaSettingWindow(double dbDeadAreaVal)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            // The XAML binds to DeadAreaVal on this window itself.
            DataContext = this;
            DeadAreaVal = dbDeadAreaVal;
        }

        public double DeadAreaVal
        {
            get { return _deadAreaVal; }
            set
            {
                _deadAreaVal = value;
                // Raised on every set, so the bound field refreshes.
                OnPropertyChanged("DeadAreaVal");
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
