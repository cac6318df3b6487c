/*
 * Hides two radio buttons on load when the page view above this control reports product module ID
 * 777. The lookup waits for Loaded, since ancestors can only be reached once the control is in the
 * visual tree.
 */
using System.Windows;
using System.Windows.Controls;

using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages.DigtalSetting
{
    /// <summary>
    /// DigitalSettingMode.xaml 的交互逻辑
    /// </summary>
    public partial class DigitalSettingMode : UserControl
    {
        public DigitalSettingMode()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(DigitalSettingMode_Loaded);
        }

        private void DigitalSettingMode_Loaded(object sender, RoutedEventArgs e)
        {
            var pageView = Helper.FindVisualParent<InoFunctionDiagramControl.View.PageView>(this);

            if (pageView != null)
            {
                var pmID = pageView.ProductModuleID;
                const uint VDGModou = 777;
                if (VDGModou == pmID)
                {
                    // Hidden, not Collapsed, so both buttons keep their layout space.
                    RadioButtonVDIDO.Visibility = Visibility.Hidden;
                    RadioButtonALLDIDO.Visibility = Visibility.Hidden;
                }


            }


        }
    }
}
