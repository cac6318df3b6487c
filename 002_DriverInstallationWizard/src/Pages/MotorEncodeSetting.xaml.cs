/*
 * Hosts the motor encoder step. Each time the control becomes visible it builds a new
 * FullClosedEncoderSettingWizardPage inside a Frame, so the page picks up the IsUseFullClosedLoop
 * value set just before the tab was selected.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.PositonMode;
using DriverInstallationWizard.ViewModel;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// MotorEncodeSetting.xaml 的交互逻辑
    /// </summary>
    public partial class MotorEncodeSetting : UserControl
    {
        /// <summary>
        /// Defaults to false, so the page built by the constructor uses false until the flag is
        /// set.
        /// </summary>
        bool _bUseFullClosedLoop = false;
        public bool IsUseFullClosedLoop
        {
            set { _bUseFullClosedLoop = value; }
            get { return _bUseFullClosedLoop; }
        }
        public MotorEncodeSetting()
        {
            InitializeComponent();
            ReloadPage();
        }
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue) // 目标控件显示后再加载的编码器设置
            {
                this.ReloadPage();
            }
        }
        public void ReloadPage()
        {
            // Each reload creates a fresh page, so any input left on the previous page is dropped.
            EncoderPages.FullClosedEncoderSettingWizardPage page = new EncoderPages.FullClosedEncoderSettingWizardPage(
                this.IsUseFullClosedLoop);
            MyContent.Content = new Frame() { Content = page };
        }

    }
}
