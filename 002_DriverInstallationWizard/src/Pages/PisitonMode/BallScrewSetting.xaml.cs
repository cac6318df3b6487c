/*
 * Partial code-behind class whose constructor only calls InitializeComponent to build the page
 * from its XAML markup.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// BallScrewSetting.xaml 的交互逻辑
    /// </summary>
    public partial class BallScrewSetting
    {
        public BallScrewSetting()
        {
            InitializeComponent();
        }
    }
}
