using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of PulseParamSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class PulseParamSetting : UserControl
    {
        public PulseParamSetting()
        {
            InitializeComponent();
        }
    }
}
