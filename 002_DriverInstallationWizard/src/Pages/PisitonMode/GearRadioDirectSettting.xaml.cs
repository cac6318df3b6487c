/*
 * Partial code-behind class whose only code is a constructor calling InitializeComponent to load
 * the XAML layout.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// GearRadioDirectSettting.xaml 的交互逻辑
    /// </summary>
    public partial class GearRadioDirectSettting
    {
        public GearRadioDirectSettting()
        {
            InitializeComponent();
        }
    }
}
