/*
 * Partial code-behind class with a constructor that just runs InitializeComponent to construct the
 * page from its XAML.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// MultiFragmentDetailSetting.xaml 的交互逻辑
    /// </summary>
    public partial class MultiFragmentDetailSetting
    {
        public MultiFragmentDetailSetting()
        {
            InitializeComponent();
        }
    }
}
