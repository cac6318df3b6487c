/*
 * Code-behind for the speed mode communication page; it only builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.SpeedMode
{
    /// <summary>
    /// CommunicationSetting.xaml 的交互逻辑
    /// </summary>
    public partial class CommunicationSetting : UserControl
    {
        public CommunicationSetting()
        {
            InitializeComponent();
        }
    }
}
