/*
 * Lets the user force one digital input from a toggle by changing a single bit in a word on the
 * enclosing PageView. The handler reads the word, changes the bit at Offset according to the
 * toggle and IsLowValid, and writes the word back; SetName sets the label and RestToggle unchecks
 * the toggle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
namespace DIDOSettingPage.UserControl
{
    /// <summary>
    /// Interaction logic for UserControlaDigitalInputStatus.xaml
    /// </summary>
    public partial class UserControlaDigitalInputStatus : BaseControl
    {
        public UserControlaDigitalInputStatus() : base()
        {
            InitializeComponent();
            // With the control as its own DataContext, the XAML can bind to its inherited members
            // directly.
            DataContext = this;
            // The PageView is looked up on Loaded because there is no visual parent to find until
            // the control is in the tree.
            Loaded += delegate (object sender, RoutedEventArgs args)
            {
                PageView = Helper.FindVisualParent<PageView>(this);
            };
        }

        public void SetName(String strName)
        {
            DIName.Content = strName;
        }
        
        public void RestToggle()
        {
            this.ForceToggle.IsChecked = false;
        }

        private void userControlSwitchToggle1_Checked(object sender, RoutedEventArgs e)
        {
            bool status = ((UserControlSwitchToggle)sender).IsChecked;
            var pageView = Helper.FindVisualParent<PageView>(this);
            if (pageView != null)
            {
                // The whole word is read and cast to int, which drops any fraction; only the bit
                // at Offset is changed before the word goes back to ForceAddr.
                double valForce = pageView.ReadVal(ForceAddr);
                int valForce_int = (int)valForce;
                bool flag;
                // For a low-valid input the flag passed to SetBitVal is the inverse of the toggle,
                // so checked gives false and unchecked gives true.
                if (IsLowValid)
                {
                    flag = !status;
                }
                else 
                {
                    flag = status;
                }
                valForce_int = SetBitVal(Offset, valForce_int, flag);
                pageView.WriteVal(ForceAddr, valForce_int);             
            }
        }
    }
}
