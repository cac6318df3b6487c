using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of CircularTableViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class CircularTableSetting : UserControl
    {
        public CircularTableSetting()
        {
            InitializeComponent();
        }
    }
}
