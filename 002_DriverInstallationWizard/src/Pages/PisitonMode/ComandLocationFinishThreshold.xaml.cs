/*
 * Code-behind for the command positioning-finish threshold view. It waits for Loaded, because the
 * BasePage ancestor can only be found once the control sits in the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// Interaction logic for ComandLocationFinishThreshold.xaml
    /// </summary>
    public partial class ComandLocationFinishThreshold : UserControl
    {
        public ComandLocationFinishThreshold()
        {
            InitializeComponent();
            Loaded += OnLoad;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // The lookup returns null when no BasePage encloses this control, and then no variable
            // info is requested.
            var ucContainer = Helper.FindVisualParent<BasePage>(this);
            if (ucContainer != null)
            {
                var varInfo = ucContainer.GetVarInfo(1301);
                var testVal = varInfo.DefaultVal;
            }
        }
    }
}
