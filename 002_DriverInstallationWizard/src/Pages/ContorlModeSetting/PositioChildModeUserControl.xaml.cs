/*
 * Code-behind of a WPF UserControl whose constructor only loads its XAML markup; it keeps no state
 * or logic.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.ContorlModeSetting
{
    /// <summary>
    /// PositioChildModeUserControl.xaml の相互作用ロジック
    /// </summary>
    public partial class PositioChildModeUserControl : UserControl
    {
        public PositioChildModeUserControl()
        {
            InitializeComponent();
        }
    }
}
