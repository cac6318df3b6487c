using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.Encoder;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.EncoderPages
{
    /// <summary>
    /// Interaction logic for FullClosedEncoderSettingWizardPage.xaml
    /// </summary>
    public partial class FullClosedEncoderSettingWizardPage : Page
    {
        /// <summary>
        /// Kept for OnLoad, where the view model is created.
        /// </summary>
        private readonly bool _bUseFullLoop;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="bUseFullLoop">Is use full close</param>
        public FullClosedEncoderSettingWizardPage(bool bUseFullLoop)
        {
            InitializeComponent();

            _bUseFullLoop = bUseFullLoop;
            
            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        /// <summary>
        /// Load event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // The visual parent exists only after loading. basePage may be null here and is passed
            // on unchecked.
            BasePage basePage = Helper.FindVisualParent<BasePage>(this);

            FullClosedEncoderSettingWizardViewModel viewModel = new FullClosedEncoderSettingWizardViewModel(basePage,_bUseFullLoop);
            // RequestClose hides the page until the next Loaded starts a fresh wizard.
            viewModel.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
            Visibility = Visibility.Visible;

            // Loaded can fire again when the page re-enters the tree, which builds a fresh view
            // model each time.
            this.DataContext = viewModel;
        }
    }
}
