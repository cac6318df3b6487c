/*
 * Partial code-behind class whose constructor simply calls InitializeComponent to load the page
 * defined in XAML.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// TorqueModeSourceBSettng.xaml 的交互逻辑
    /// </summary>
    public partial class TorqueModeSourceBSettng
    {
        public TorqueModeSourceBSettng()
        {
            InitializeComponent();
        }
    }
}
