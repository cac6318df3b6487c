/*
 * Code-behind for a user control that only loads its XAML layout in the constructor, with no event
 * handlers, fields or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard;
using DriverInstallationWizard.Properties;
using InoFunctionDiagramControl.View;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// GearRatioSettingModeControl.xaml 的交互逻辑
    /// </summary>
    public partial class GearRatioSettingModeControl : UserControl
    {
        public GearRatioSettingModeControl()
        {
            InitializeComponent();
        }


    }
}
