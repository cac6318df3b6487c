/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// PositionAdvancedSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class PositionAdvancedSetting : UserControl
    {
        public PositionAdvancedSetting()
        {
            InitializeComponent();
        }
    }
}
