/*
 * Dialog that shows an offset value for editing and reports whether the user accepted it. The
 * constructor stores the starting value in OffsetVal, which the window binds to through its
 * DataContext. After the dialog closes, the caller reads OffsetVal.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DIDOSettingPage.View.Windows
{
    /// <summary>
    /// OffsetSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OffsetSettingWindow : Window, INotifyPropertyChanged
    {
         private int _offset;

        public OffsetSettingWindow(int iOffset)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            this.DataContext = this;
            OffsetVal = iOffset;
        }
 
        public int OffsetVal
        {
            get { return _offset; }
            set
            {
                _offset = value;
                OnPropertyChanged("OffsetVal");
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true. Button_Click_1 does the same but returns false.
            this.DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
