using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// The step view of BandCarrierViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class BandCarrierSetting : UserControl
    {
        public BandCarrierSetting()
        {
            InitializeComponent();
        }
    }
}
