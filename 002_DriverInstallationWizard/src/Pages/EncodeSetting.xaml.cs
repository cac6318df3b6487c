/*
 * Hosts the encoder identification wizard page inside this control. One page instance is created
 * with the control and put in a Frame, because a WPF Page can only be parented by a Window or a
 * Frame.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.Pages.EncoderIdentify;
using DriverInstallationWizard.ViewModel.PositonMode;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// 编码器设置
    /// </summary>
    public partial class EncodeSetting : UserControl
    {
        readonly EncoderIdentifyWizardPage _page = new EncoderIdentifyWizardPage();
        public EncodeSetting()
        {
            InitializeComponent();
            MyContent.Content = new Frame() { Content = _page };
        }
    }
}
