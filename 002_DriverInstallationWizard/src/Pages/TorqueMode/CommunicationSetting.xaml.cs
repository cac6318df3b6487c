/*
 * Code-behind for a WPF user control; the constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.TorqueMode
{
	/// <summary>
	/// CommunicationSetting.xaml 的交互逻辑
	/// </summary>
	public partial class CommunicationSetting : UserControl
	{
        public CommunicationSetting()
		{
			this.InitializeComponent();
		}
	}
}
