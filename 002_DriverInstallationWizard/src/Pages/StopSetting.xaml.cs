using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// 停机方式设置: the stop step of the 620N wizard, shown by MDISettingViewModel.
    /// </summary>
    public partial class StopSetting : UserControl
    {
        private MDISettingViewModel _viewModel;

        public StopSetting()
        {
            InitializeComponent();
            Loaded += OnLoad;
        }

        /// <summary>
        /// The view model is built on the first Loaded, once the BasePage ancestor can be found,
        /// and kept when the tab is shown again.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null)
            {
                _viewModel = new MDISettingViewModel(Helper.FindVisualParent<BasePage>(this));
                DataContext = _viewModel;
            }
        }
    }
}
