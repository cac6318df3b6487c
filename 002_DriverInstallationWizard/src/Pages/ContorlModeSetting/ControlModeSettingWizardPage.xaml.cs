using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.Properties;
using DriverInstallationWizard.ViewModel.ContorlModeSetting;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.ContorlModeSetting
{
    using DriverInstallationWizard.Define;

    /// <summary>
    /// 控制模式页面
    /// </summary>
    public partial class ControlModeSettingWizardPage : Page
    {
        #region constructor

        public ControlModeSettingWizardPage()
        {
            this.InitializeComponent();
            Loaded += OnLoad;
        }

        /// <summary>
        /// The view model is built on Loaded rather than in the constructor, because the parent
        /// BasePage can only be found once the page is in the visual tree. Loaded can fire again,
        /// and each time it replaces the view model. The wizard's RequestClose hides the page
        /// until then.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var parentBasePage = Helper.FindVisualParent<BasePage>(this);
            var viewModel = new ControModeWizardViewModel(parentBasePage);
            viewModel.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
            Visibility = Visibility.Visible;
            DataContext = viewModel;
        }

        #endregion

    }
}
