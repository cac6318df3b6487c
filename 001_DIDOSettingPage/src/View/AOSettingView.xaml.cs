/*
 * Hosts the AO settings view and, once it is loaded, gives it an AOSettingViewViewModel built
 * around the nearest PageView ancestor. That ancestor is passed on even when none is found and the
 * lookup yields null.
 */
using System.Windows;
using System.Windows.Controls;
using DIDOSettingPage.ViewModel;
using InoFunctionDiagramControl.View;
using InoFunctionDiagramControl.Utility;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// Interaction logic for AOSettingView.xaml
    /// </summary>
    public partial class AOSettingView : System.Windows.Controls.UserControl
    {
        public AOSettingView()
        {
            InitializeComponent();
            this.Loaded += OnLoad;
        }

        /// <summary>
        /// This runs on Loaded and not in the constructor because the ancestor search needs the
        /// control to already sit in the visual tree.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            PageView pageView = Helper.FindVisualParent<PageView>(this);
            AOSettingViewViewModel aViewModel = new AOSettingViewViewModel(pageView);
            this.DataContext = aViewModel;
        }
    }
}
