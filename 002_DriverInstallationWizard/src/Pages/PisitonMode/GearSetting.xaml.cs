/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using InoFunctionDiagramControl.Interface;
using System.Windows.Media.Effects;
using DriverInstallationWizard.Pages;
namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// GearSetting.xaml 的交互逻辑
    /// </summary>
    public partial class GearSetting : UserControl
    {
        public GearSetting()
        {
            // Must run first, because it builds the elements declared in XAML.
            InitializeComponent();
        }
    }
}
