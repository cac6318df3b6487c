/*
 * Hosts one ControlModeSettingWizardPage, created together with the control, inside a Frame that
 * fills the MyContent element, so the whole page is displayed within this user control.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.Pages.ContorlModeSetting;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// Interaction logic for ControlModeSetting.xaml
    /// </summary>
    public partial class ControlModeSetting : UserControl
    {
        readonly ControlModeSettingWizardPage _page = new ControlModeSettingWizardPage();

        /// <summary>
        /// Ctor.
        /// </summary>
        public ControlModeSetting()
        {
            InitializeComponent();

            MyContent.Content = new Frame { Content = _page };
        }
    }
}
