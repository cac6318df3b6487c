using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of SingleCyclePulseCountSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class SingleCyclePulseCountSetting : UserControl
    {
        public SingleCyclePulseCountSetting()
        {
            InitializeComponent();
        }
    }
}
