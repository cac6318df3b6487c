/*
 * Code-behind for the gear-ratio conversion view of the circular-table mechanism. It only builds
 * the XAML-defined element tree, so nothing in this class computes or stores a ratio.
 */
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl.Interface;
using System.Windows;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// CircularTableGearRatioConvert.xaml 的交互逻辑
    /// MechanicalType.Mechanical_CircularTable的传动比转换页
    ///减速比/每转位置增量
    /// </summary>
    public partial class CircularTableGearRatioConvert : UserControl
    {
        public CircularTableGearRatioConvert()
        {
            InitializeComponent();
        }
    }
}
