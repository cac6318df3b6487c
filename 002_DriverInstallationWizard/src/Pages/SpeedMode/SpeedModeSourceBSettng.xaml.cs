/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.SpeedMode
{
	/// <summary>
	/// SpeedModeSourceBSettng.xaml
	/// </summary>
	public partial class SpeedModeSourceBSettng : UserControl
	{
        public SpeedModeSourceBSettng()
		{
			this.InitializeComponent();
		}

	   
	}
}
