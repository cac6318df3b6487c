/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.ContorlModeSetting
{
    /// <summary>
    /// TorqueChildModeUserControl.xaml の相互作用ロジック
    /// </summary>
    public partial class TorqueChildModeUserControl : UserControl
    {
        public TorqueChildModeUserControl()
        {
            InitializeComponent();
        }
    }
}
