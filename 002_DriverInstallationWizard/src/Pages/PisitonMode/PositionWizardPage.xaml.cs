/*
 * Shows the position-mode wizard. When the page loads, it finds its enclosing BasePage and,
 * depending on that page's ControlModeType, sets DataContext to a new pulse, step-count or
 * fragment wizard view model. Each of those view models' RequestClose collapses the page, and
 * every later Loaded makes it visible again with a fresh view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.PisitonMode
{
    /// <summary>
    /// Interaction logic for PositionWizardPage.xaml
    /// </summary>
    public partial class PositionWizardPage : Page
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public PositionWizardPage()
        {
            InitializeComponent();

            // The view model is built on Loaded rather than in the constructor because the
            // BasePage is found by walking up the visual parents, which exist only once the page
            // is placed in the tree.
            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        /// <summary>
        /// Load event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            BasePage basePage = InoFunctionDiagramControl.Utility.Helper.FindVisualParent<BasePage>(this);
            // The wizard's RequestClose hides the page until the next Loaded starts a fresh one.
            Visibility = Visibility.Visible;

            // With no BasePage ancestor, or with a ControlModeType handled by the default branch,
            // DataContext is left as it was but the page is still made visible.
            if (basePage != null)
            {
                switch (basePage.ControlModeType)
                {
                    case Define.ParamSettingType.Position_Pulse:
                        {
                            ViewModel.PositonMode.PulseSettingWizardViewModel viewModel = new ViewModel.PositonMode.PulseSettingWizardViewModel(basePage);
                            viewModel.RequestClose += OnRequestClose;
                            this.DataContext = viewModel;
                        }
                        break;
                    //Step By Step mode
                    case Define.ParamSettingType.Position_StepByStep:
                        {
                            ViewModel.PositonMode.StepCountWizardViewModel viewModel = new ViewModel.PositonMode.StepCountWizardViewModel(basePage);
                            viewModel.RequestClose += OnRequestClose;
                            this.DataContext = viewModel;
                        }
                        break;
                    //Multi Fragment position mode
                    case Define.ParamSettingType.Position_MultiFragment:
                        {
                            ViewModel.PositonMode.FragmentWizardViewModel viewModel = new ViewModel.PositonMode.FragmentWizardViewModel(basePage);
                            viewModel.RequestClose += OnRequestClose;
                            this.DataContext = viewModel;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shared by all three wizard view models; it only collapses the page and leaves
        /// DataContext in place until the next Loaded replaces it.
        /// </summary>
        private void OnRequestClose(object sender, System.EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
