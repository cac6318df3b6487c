/*
 * Status row for one digital output: shows its two pin labels, can clear its force toggle, and
 * when that toggle is checked rewrites this output's bit in the force register through the
 * enclosing PageView.
 */
using InoFunctionDiagramControl.View;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.UserControl
{
    /// <summary>
    /// UserControlaDigitalOutputStatus.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlaDigitalOutputStatus : BaseControl
    {
        public UserControlaDigitalOutputStatus()
        {
            InitializeComponent();
            this.DataContext = this;

            // The PageView ancestor can only be found once the control is in the visual tree, so
            // the lookup waits for Loaded.
            this.Loaded += (sender, args) => { PageView = InoFunctionDiagramControl.Utility.Helper.FindVisualParent<PageView>(this); };
        }

        public void SetName(string strName1, string strName2)
        {
            DOName1.Content = strName1;
            DOName2.Content = strName2;
        }
        public void RestToggle()
        {
            ForceToggle.IsChecked = false;
        }

        private void userControlSwitchToggle1_Checked(object sender, RoutedEventArgs e)
        {
            bool isOn = ((UserControlSwitchToggle)sender).IsChecked;

            PageView _pageView = InoFunctionDiagramControl.Utility.Helper.FindVisualParent<PageView>(this);

            if (_pageView != null)
            {
                double forceVal = _pageView.ReadVal(ForceAddr);
                // The register arrives as a double and is truncated to an int so one bit can be
                // changed before the whole word is written back.
                int val = (int)forceVal;
                
                val = SetBitVal(Offset, val, isOn);

                _pageView.WriteVal(ForceAddr, val);
            }
        }
    }
}
