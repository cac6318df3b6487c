/*
 * Code-behind for a user control that only loads its XAML layout; it holds no state and handles no
 * events.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard;
using DriverInstallationWizard.Properties;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.Pages.SpeedMode
{
    /// <summary>
    /// SpeedModeSourceASettng.xaml 的交互逻辑
    /// </summary>
    public partial class SpeedModeSourceASettng : UserControl
    {
        public SpeedModeSourceASettng()
        {
            InitializeComponent();
        }
    }
}
