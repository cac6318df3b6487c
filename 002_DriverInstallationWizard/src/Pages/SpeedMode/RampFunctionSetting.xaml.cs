using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.SpeedMode
{
    /// <summary>
    /// The step view of RampFunctionSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class RampFunctionSetting : UserControl
    {
        public RampFunctionSetting()
        {
            InitializeComponent();
        }
    }
}
