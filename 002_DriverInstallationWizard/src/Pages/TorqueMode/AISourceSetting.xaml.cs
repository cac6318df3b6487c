/*
 * Code-behind for the analog input source view, which only loads its XAML.
 */
using System.Windows.Controls;
using InoFunctionDiagramControl.Utility;
using System.Windows;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    public partial class AISourceSetting : UserControl
    {      
        public AISourceSetting()
        {
            InitializeComponent();
        }
    }
}
