using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// The step view of TorqueModeSourceASettngViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class TorqueModeSourceASettng : UserControl
    {
        public TorqueModeSourceASettng()
        {
            InitializeComponent();
        }
    }
}
