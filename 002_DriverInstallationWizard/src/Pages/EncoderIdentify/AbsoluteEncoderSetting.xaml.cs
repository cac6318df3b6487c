using System.Windows;
using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.EncoderIdentify
{
    /// <summary>
    /// Interaction logic for AbsoluteEncoderSetting.xaml
    /// </summary>
    public partial class AbsoluteEncoderSetting : UserControl
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public AbsoluteEncoderSetting()
        {
            // Builds the group box declared in markup; nothing else.
            InitializeComponent();
        }
    }
}
