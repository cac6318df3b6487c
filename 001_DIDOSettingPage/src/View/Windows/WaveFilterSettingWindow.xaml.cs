/*
 * Modal dialog for editing one wave filter value. The constructor seeds WaveFilterVal, and the
 * window is its own DataContext, so XAML bindings edit that property. The two button handlers
 * close the dialog by setting DialogResult to true or false. Nothing in this class restores the
 * starting value on cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// WaveFilterSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaveFilterSettingWindow : Window, INotifyPropertyChanged
    {
        private double _waveFilterVal;
        public WaveFilterSettingWindow(double dbWaveFilter)
        {
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.InitializeComponent();
            this.DataContext = this; 
            // This runs after DataContext is set, so the notification reaches bindings that
            // already exist.
            WaveFilterVal = dbWaveFilter;
        }

        public double WaveFilterVal
        {
            get { return _waveFilterVal; }
            set
            {
                _waveFilterVal = value;
                OnPropertyChanged("WaveFilterVal");
            }
        }
        

        /// <summary>
        /// When the window is shown with ShowDialog, setting DialogResult closes it, and ShowDialog
        /// returns this value.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
