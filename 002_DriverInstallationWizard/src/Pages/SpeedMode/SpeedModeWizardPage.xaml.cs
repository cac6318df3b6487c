using System.Windows;
using System.Windows.Controls;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.SpeedMode
{
    /// <summary>
    /// Interaction logic for SpeedModeWizardPage.xaml
    /// </summary>
    public partial class SpeedModeWizardPage : Page
    {
        public SpeedModeWizardPage()
        {
            InitializeComponent();
            this.Loaded += OnLoad;
        }
        /// <summary>
        /// Built on Loaded because the BasePage ancestor is only reachable once the page is in the
        /// visual tree; with none, null is passed on. The wizard's RequestClose hides the page
        /// until the next Loaded starts a fresh one.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var ucContainer = Helper.FindVisualParent<BasePage>(this);
            var torqueBiasViewModel = new ViewModel.SpeedMode.SpeedModeWizardViewModel(ucContainer);
            torqueBiasViewModel.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
            Visibility = Visibility.Visible;
            this.DataContext = torqueBiasViewModel;
        }
       
    }
}
