using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of RollerSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class RollerSetting : UserControl
    {
        public RollerSetting()
        {
            InitializeComponent();
        }
    }
}
