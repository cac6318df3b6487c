using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// The step view of DigitalSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class DigitalSetting : UserControl
    {
        public DigitalSetting()
        {
            InitializeComponent();
        }
    }
}
