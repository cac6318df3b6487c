/*
 * Partial code-behind class; the constructor only invokes InitializeComponent, so the page comes
 * entirely from its XAML layout.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// TorqueFilterWaveConstSetting.xaml 的交互逻辑
    /// </summary>
    public partial class TorqueFilterWaveConstSetting
    {
        public TorqueFilterWaveConstSetting()
        {
            InitializeComponent();
        }
    }
}
