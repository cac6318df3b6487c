/*
 * Two buttons drive a DI/DO setting control: one downloads the control's setting variables through
 * the enclosing PageView, and the other re-reads the settings into the control.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// VDiDOSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class VDiDOSettingView : System.Windows.Controls.UserControl
    {
        public VDiDOSettingView()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var pageView = InoFunctionDiagramControl.Utility.Helper.FindVisualParent<PageView>(this);
            // Without a PageView ancestor the click does nothing.
            if (pageView != null)
            {
                var vars = vdIDOSettingControl1.GetSettingVar();
                pageView.DownloadVariables(vars.ToArray());
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            vdIDOSettingControl1.ReadDIDOSetting();
        }
    }
}
