/*
 * Code-behind for a user control whose constructor only loads its XAML layout; it declares no
 * fields, handlers or methods, so everything it shows comes from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard;
using DriverInstallationWizard.Properties;
using InoFunctionDiagramControl.View;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.SpeedMode
{
    /// <summary>
    /// SpeedSignalWidthSetting.xaml 的交互逻辑
    /// </summary>
    public partial class SpeedSignalWidthSetting : UserControl
    {
        public SpeedSignalWidthSetting()
        {
            InitializeComponent();
        }
    }
}
