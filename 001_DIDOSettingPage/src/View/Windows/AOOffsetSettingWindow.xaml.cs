/*
 * Dialog for editing an integer offset, starting from the value passed to the constructor.
 * OffsetVal holds the edited value, and the two buttons set DialogResult to true or false, which
 * closes the window when it was opened with ShowDialog.
 */
using System.ComponentModel;
using System.Windows;

namespace DIDOSettingPage.View.Windows
{
    public partial class AOOffsetSettingWindow : Window, INotifyPropertyChanged
    {
        private int _offset;
        public AOOffsetSettingWindow(int iOffset)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            DataContext = this;
            OffsetVal = iOffset;
        }

        public int OffsetVal
        {
            get
            {
                return _offset;
            }
            set
            {
                // PropertyChanged is raised on every set, even when the value does not change.
                _offset = value;
                OnPropertyChanged("OffsetVal");
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true. This only
            // works for a window shown with ShowDialog.
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
