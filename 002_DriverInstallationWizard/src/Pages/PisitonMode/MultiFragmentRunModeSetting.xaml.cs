using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of MultiFragmentRunModeSettingViewModel (position or speed); the code-behind only loads the XAML.
    /// </summary>
    public partial class MultiFragmentRunModeSetting : UserControl
    {
        public MultiFragmentRunModeSetting()
        {
            InitializeComponent();
        }
    }
}
