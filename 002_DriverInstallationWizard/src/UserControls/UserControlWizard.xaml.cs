/*
 * Code-behind for a wizard user control; its constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.UserControls
{
    /// <summary>
    /// UserControlWizard.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlWizard : UserControl
    {
        public UserControlWizard()
        {
            InitializeComponent();
        }
    }
}
