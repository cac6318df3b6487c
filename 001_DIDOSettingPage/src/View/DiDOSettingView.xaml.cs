/*
 * Shows the DI/DO settings panel for the drive of the enclosing PageView. On its first Loaded with
 * a PageView ancestor, it picks a panel type from the page's ProductLineID and ProductModuleID,
 * initialises the panel with the page and places it in a Frame inside ContentControl. Both buttons
 * then act on that same panel: one sends its variables to the page for download, the other asks it
 * to read its settings. Before a panel exists, neither button does anything.
 */
using System.Windows;
using System.Windows.Controls;
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// Interaction logic for DiDOSettingView.xaml
    /// </summary>
    public partial class DiDOSettingView
    {
        /// <summary>
        /// Holds the panel built on the first load, which both button handlers use; it stays null
        /// until a PageView ancestor has been found.
        /// </summary>
        private DIDOSettingBase _settingVeiw;

        public DiDOSettingView()
        {
            InitializeComponent();
            DataContext = this;
            Loaded += DidoManageControl_Loaded;
        }

        void DidoManageControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The panel is chosen and put in its Frame once; later Loaded events (the tab shown
            // again) keep both, since a panel can sit in one Frame only.
            PageView pageview = Helper.FindVisualParent<PageView>(this);
            // With no PageView ancestor nothing is built, and the next Loaded event tries again.
            if (pageview != null)
            {
                if (_settingVeiw == null)
                {
                    if (pageview.ProductLineID == 13)
                    {
                        if (pageview.ProductModuleID == 263)
                                _settingVeiw = new DidoSetttinFor520PControl();
                        
                        else if (pageview.ProductModuleID == 268 || pageview.ProductModuleID == 780)
                                _settingVeiw = new DidoSetttinFor660Control();

                        else if (pageview.ProductModuleID == 264 || pageview.ProductModuleID == 777)
                            _settingVeiw = new DidoSetttinFor620NControl();

                        //660N
                        else if (pageview.ProductModuleID == 269 || pageview.ProductModuleID == 270
                            || pageview.ProductModuleID == 273 || pageview.ProductModuleID == 274)
                            _settingVeiw = new DidoSetttinFor660NControl();

                        // 520N
                        else if (pageview.ProductModuleID == 778)
                            _settingVeiw = new DidoSetttinFor520NControl();  
                    }

                    // Any other drive gets the general panel, as its monitor is the general one.
                    _settingVeiw ??= new DIDOSettingControl();
                    _settingVeiw?.InitUI(pageview);
                    ContentControl.Content = new Frame() { Content = _settingVeiw };
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PageView pageview = Helper.FindVisualParent<PageView>(this);
            if (pageview != null)
            {
                if (_settingVeiw != null)
                {
                    // The variables are gathered at click time, so the download uses the panel's
                    // state at that moment.
                    var settingVars = _settingVeiw.GetSettingVar();
                    // ToArray copies the list into the array form that DownloadVariables takes.
                    pageview.DownloadVariables(settingVars.ToArray());
                }
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            _settingVeiw?.ReadDIDOSetting();
        }
    }
}
