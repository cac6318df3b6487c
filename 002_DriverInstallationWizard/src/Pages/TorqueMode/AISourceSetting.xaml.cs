using System.Windows.Controls;
using EvbevioFunctionDiagramControl.Utility;
using System.Windows;
using DriverInstallationWizard.Device;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    public partial class AISourceSetting : UserControl
    {      
        /// <summary>
        /// Constructor only loads the XAML layout; nothing else is wired in this code-behind.
        /// </summary>
        public AISourceSetting()
        {
            InitializeComponent();
        }
    }
}
