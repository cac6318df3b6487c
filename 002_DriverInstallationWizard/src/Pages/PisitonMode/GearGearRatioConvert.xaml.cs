/*
 * Code-behind for the gear mechanism's ratio conversion view. The constructor only builds the XAML
 * layout, and no logic runs here.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// MechanicalType.Mechanical_Gear的传动比转换页
    ///减速比/每转位置增量
    /// </summary>
    public partial class GearGearRatioConvert : UserControl
    {
        public GearGearRatioConvert()
        {
            InitializeComponent();
        }
    }
}
