using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// Parameter page of the 620F (module 777): the electronic gear ratio, through the pulse
    /// position wizard's gear ratio steps.
    /// </summary>
    public partial class GearSettingWizardPage : Page
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public GearSettingWizardPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        /// <summary>
        /// The view model is built on Loaded because the BasePage ancestor is only reachable once
        /// the page is in the visual tree. Without one nothing is assigned. The wizard's
        /// RequestClose hides the page until the next Loaded starts a fresh one.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            BasePage basePage = Helper.FindVisualParent<BasePage>(this);

            if (basePage != null)
            {
                var viewModel = new PulseSettingWizardViewModel(basePage);
                viewModel.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
                Visibility = Visibility.Visible;
                this.DataContext = viewModel;
            }
        }
    }
}
