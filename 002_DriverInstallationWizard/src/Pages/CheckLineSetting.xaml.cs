using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel.DigtalSetting;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// 接线检查: the DI/DO step of the 620N wizard. Its wizard hands the terminal settings to the
    /// host as Step_DIDOSetting.
    /// </summary>
    public partial class CheckLineSetting : UserControl
    {
        private DIDOSettingWizardPageViewModel _viewModel;

        public CheckLineSetting()
        {
            InitializeComponent();
            Loaded += OnLoad;
        }

        /// <summary>
        /// The view model is built on the first Loaded, once the BasePage ancestor can be found,
        /// and kept when the tab is shown again. Its RequestClose hides the wizard and drops it, so
        /// the next Loaded starts a fresh one.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
            {
                _viewModel = new DIDOSettingWizardPageViewModel(Helper.FindVisualParent<BasePage>(this));
                _viewModel.RequestClose += (s, a) =>
                {
                    _viewModel = null;
                    userControlWizard1.Visibility = Visibility.Collapsed;
                };
                userControlWizard1.Visibility = Visibility.Visible;
                DataContext = _viewModel;
            }
        }
    }
}
