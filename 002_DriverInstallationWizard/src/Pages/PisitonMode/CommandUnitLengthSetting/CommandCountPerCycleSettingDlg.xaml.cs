using System.ComponentModel;
using System.Windows;

namespace DriverInstallationWizard.Pages.PisitonMode.CommandUnitLengthSetting
{
    /// <summary>
    /// 每转指令数设置: edits the number of commands per load turn. The caller reads
    /// CommandCountPerCycle after ShowDialog returns true.
    /// </summary>
    public partial class CommandCountPerCycleSettingDlg : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Opens on 10000, the convert pages' own starting value.
        /// </summary>
        private int _commandCountPerCycle = 10000;

        /// <summary>
        /// DataContext is this window, so the TextBox edits CommandCountPerCycle directly. Text
        /// that is not an integer fails conversion, and CommandCountPerCycle keeps its last value.
        /// </summary>
        public CommandCountPerCycleSettingDlg()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            this.DataContext = this;
        }

        public int CommandCountPerCycle
        {
            get { return _commandCountPerCycle; }
            set
            {
                _commandCountPerCycle = value;
                OnPropertyChanged("CommandCountPerCycle");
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
