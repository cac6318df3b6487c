/*
 * Code-behind for a user control that only loads its XAML markup and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

using InoFunctionDiagramControl.Interface;
using System.Windows.Media.Effects;
using DriverInstallationWizard.Pages;
namespace DriverInstallationWizard.Pages.EncoderPages
{
    /// <summary>
    /// ClosedLoopPulseCountSetting.xaml 的交互逻辑
    /// </summary>
    public partial class ClosedLoopPulseCountSetting : UserControl
    {
        public ClosedLoopPulseCountSetting()
        {
            // Loads the XAML, and named elements exist only after this call.
            InitializeComponent();
        }

      
    }
}
