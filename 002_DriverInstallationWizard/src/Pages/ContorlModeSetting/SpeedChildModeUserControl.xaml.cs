/*
 * Code-behind of a WPF UserControl with no logic of its own: the constructor just loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.ContorlModeSetting
{
    /// <summary>
    /// SpeedChildModeUserControl.xaml の相互作用ロジック
    /// </summary>
    public partial class SpeedChildModeUserControl : UserControl
    {
        public SpeedChildModeUserControl()
        {
            InitializeComponent();
        }
    }
}
