/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// StepCountSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class StepCountSetting : UserControl
    {
        public StepCountSetting()
        {
            InitializeComponent();
        }
    }
}
