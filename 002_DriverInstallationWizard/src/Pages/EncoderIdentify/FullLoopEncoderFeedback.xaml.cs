using System.Windows.Controls;

namespace DriverInstallationWizard.Pages.EncoderIdentify
{
    /// <summary>
    /// The step view of FullLoopEncoderFeedbackViewModel; the code-behind only loads the XAML.
    /// </summary>
    public partial class FullLoopEncoderFeedback : UserControl
    {
        public FullLoopEncoderFeedback()
        {
            InitializeComponent();
        }
    }
}
