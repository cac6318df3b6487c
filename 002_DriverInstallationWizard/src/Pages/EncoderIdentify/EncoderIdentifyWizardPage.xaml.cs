using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.EncoderIdentify;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.EncoderIdentify
{
    /// <summary>
    /// Interaction logic for EncoderIdentifyWizardPage.xaml
    /// </summary>
    public partial class EncoderIdentifyWizardPage : Page
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public EncoderIdentifyWizardPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        /// <summary>
        /// The view model is built on Loaded because the BasePage ancestor is only reachable once
        /// the page is in the visual tree. Each Loaded starts the wizard afresh; its RequestClose
        /// hides the page until then.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            BasePage basePage = Helper.FindVisualParent<BasePage>(this);

            var viewModel = new EncoderIdentifyWizardViewModel(basePage);
            viewModel.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
            Visibility = Visibility.Visible;
            this.DataContext = viewModel;
        }
    }
}
