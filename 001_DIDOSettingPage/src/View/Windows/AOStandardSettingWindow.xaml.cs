/*
 * Modal dialog that edits a single double. The constructor binds the window to itself and seeds
 * StandardVal, whose setter raises PropertyChanged so that the view refreshes. The two button
 * handlers close the dialog by setting DialogResult to true or false.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// AOStandardSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AOStandardSettingWindow : Window, INotifyPropertyChanged
    {
        public AOStandardSettingWindow(double dbStandardVal)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            // DataContext is set before StandardVal is assigned, so the setter's change
            // notification updates any binding to StandardVal.
            this.DataContext = this;
            StandardVal = dbStandardVal;
        }

        private double _standardVal;
        public double StandardVal
        {
            get { return _standardVal; }
            set
            {
                _standardVal = value;
                OnPropertyChanged("StandardVal");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // On a window shown with ShowDialog, setting DialogResult closes it, and ShowDialog
            // returns this value.
            this.DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
