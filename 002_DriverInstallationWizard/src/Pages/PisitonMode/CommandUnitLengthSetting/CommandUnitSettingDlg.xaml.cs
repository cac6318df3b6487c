using System.ComponentModel;
using System.Windows;

namespace DriverInstallationWizard.Pages.PisitonMode.CommandUnitLengthSetting
{
    /// <summary>
    /// 指令单位长度设置: edits the length of one command unit. The caller reads CommandUnitLength
    /// after ShowDialog returns true.
    /// </summary>
    public partial class CommandUnitSettingDlg : Window, INotifyPropertyChanged
    {
        private double _commandUnitLength;

        /// <summary>
        /// DataContext is this window, so the TextBox edits CommandUnitLength directly. Text that
        /// is not a number fails conversion, and CommandUnitLength keeps its last value.
        /// </summary>
        public CommandUnitSettingDlg(double dbCommandUnitLength)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            this.DataContext = this;
            CommandUnitLength = dbCommandUnitLength;
        }

        public double CommandUnitLength
        {
            get { return _commandUnitLength; }
            set
            {
                _commandUnitLength = value;
                OnPropertyChanged("CommandUnitLength");
            }
        }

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
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
