/*
 * Code-behind for the rotation direction page; it only builds its XAML-defined content and holds
 * no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.EncoderPages
{
    /// <summary>
    /// RotationDirectionSetting.xaml 的交互逻辑
    /// </summary>
    public partial class RotationDirectionSetting : UserControl
    {
        
        public RotationDirectionSetting()
        {
            InitializeComponent();
        }
        

    }
}
