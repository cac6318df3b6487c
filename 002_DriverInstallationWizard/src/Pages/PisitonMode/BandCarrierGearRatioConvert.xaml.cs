/*
 * Partial code-behind class; its constructor does nothing beyond InitializeComponent, which loads
 * the page's XAML-defined layout.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// BandCarrierGearRatioConvert.xaml 的交互逻辑
    /// </summary>
    public partial class BandCarrierGearRatioConvert
    {
        public BandCarrierGearRatioConvert()
        {
            InitializeComponent();
        }
    }
}
