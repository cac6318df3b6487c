/*
 * Code-behind for a XAML-defined user control; its constructor only builds the markup and it holds
 * no state.
 */
namespace DriverInstallationWizard.Pages.PisitonMode
{
    using System.Windows;
    using System.Windows.Controls;
    using DriverInstallationWizard.Define;
    using DriverInstallationWizard.Pages;

    public partial class FragmentSetting : System.Windows.Controls.UserControl
    {
        public FragmentSetting()
        {
            InitializeComponent();
        }
    }
}
