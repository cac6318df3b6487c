using System.Windows;
using System.Windows.Controls;

using InoFunctionDiagramControl.Utility;
using DriverInstallationWizard.ViewModel.TorqueMode;

namespace DriverInstallationWizard.Pages.TorqueMode
{
    /// <summary>
    /// TorqueModeWizardPage.xaml 的交互逻辑
    /// </summary>
    public partial class TorqueModeWizardPage : System.Windows.Controls.Page
    {
        public TorqueModeWizardPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(OnLoad);
        }
        /// <summary>
        /// The view model is built on Loaded because the parent BasePage can only be found once the
        /// page is in the visual tree. Each Loaded creates a fresh view model; its RequestClose
        /// hides the page until then.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var basePage = Helper.FindVisualParent<BasePage>(this);

            var vm = new TorqueModeWizardViewModel(basePage);
            vm.RequestClose += (s, a) => Visibility = Visibility.Collapsed;
            Visibility = Visibility.Visible;
            this.DataContext=vm;
        }
    }
}
