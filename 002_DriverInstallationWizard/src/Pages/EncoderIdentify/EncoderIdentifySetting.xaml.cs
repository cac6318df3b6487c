/*
 * Code-behind for a user control whose content comes entirely from its XAML; the constructor only
 * runs InitializeComponent, and the class adds no state or event handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using DriverInstallationWizard.Define;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace DriverInstallationWizard.Pages.EncoderIdentify
{
    /// <summary>
    /// Encoder identify setting page
    /// </summary>
    public partial class EncoderIdentifySetting : System.Windows.Controls.UserControl
    {
        public EncoderIdentifySetting()
        {
            this.InitializeComponent();
        }
    }
}
