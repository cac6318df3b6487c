using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.ViewModel;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// 制动电阻设置: the braking resistor step of the 620N wizard.
    /// </summary>
    public partial class BrakResistorSetting : UserControl
    {
        private BrakResistorSettingViewModel _viewModel;

        public BrakResistorSetting()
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
                _viewModel = new BrakResistorSettingViewModel(Helper.FindVisualParent<BasePage>(this));
                DataContext = _viewModel;
            }
        }
    }
}
