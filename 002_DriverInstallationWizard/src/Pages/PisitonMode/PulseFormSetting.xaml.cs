using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of PulseFormSettingViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class PulseFormSetting : UserControl
    {
        public PulseFormSetting()
        {
            InitializeComponent();
        }
    }
}
