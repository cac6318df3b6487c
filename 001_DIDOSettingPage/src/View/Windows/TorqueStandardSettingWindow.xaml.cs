/*
 * A modal dialog shows one double, StandardVal, for editing through bindings and reports the
 * user's choice through DialogResult, with one button setting true and the other false. The caller
 * passes the starting value to the constructor and reads StandardVal back after the dialog closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// TorqueStandardSettingWindow.xaml 的互動邏輯
    /// </summary>
    public partial class TorqueStandardSettingWindow : Window , INotifyPropertyChanged
    {
        private double _standardVal;

        public double StandardVal
        {
            get { return _standardVal; }
            set
            {
                // The change event fires on every set, even when the new value equals the old one.
                _standardVal = value;
                OnPropertyChanged("StandardVal");
            }
        }

        public TorqueStandardSettingWindow(double dbStandardVal)
        {
            // The startup location is set before the window is shown so that it opens centred on
            // the screen.
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            DataContext = this;

            StandardVal = dbStandardVal;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // For a window opened with ShowDialog, setting DialogResult closes it and makes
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
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a handler is removed in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
