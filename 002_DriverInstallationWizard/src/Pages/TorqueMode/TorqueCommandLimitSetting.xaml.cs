/*
 * Code-behind for a user control whose constructor only loads its XAML layout; it holds no state
 * or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// Interaction logic for TorqueCommandLimitSetting.xaml
    /// </summary>
    public partial class TorqueCommandLimitSetting : UserControl
    {
        public TorqueCommandLimitSetting()
        {
            InitializeComponent();
        }
    }
}
