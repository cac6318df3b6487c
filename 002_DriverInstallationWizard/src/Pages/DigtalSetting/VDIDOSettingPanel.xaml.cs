/*
 * A user control whose code-behind only loads its XAML; it adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.DigtalSetting
{
    /// <summary>
    /// VDIDOSettingPanel.xaml 的交互逻辑
    /// </summary>
    public partial class VDIDOSettingPanel : UserControl
    {
        public VDIDOSettingPanel()
        {
            InitializeComponent();
        }
    }
}
