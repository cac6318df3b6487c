/*
 * Chooses which parameter-setting wizard page to host once the control is loaded. On Loaded it
 * finds the enclosing BasePage and reads its ProductModuleID and ControlModeType, which the speed
 * and torque control-mode view models assign in their IsValid. It then wraps the chosen page in a
 * new Frame placed in MyContent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DriverInstallationWizard.Pages.ContorlModeSetting;
using DriverInstallationWizard.Pages.EncoderIdentify;
using DriverInstallationWizard.Pages.PisitonMode;
using DriverInstallationWizard.Pages.SpeedMode;
using DriverInstallationWizard.Pages.TorqueMode;
using InoFunctionDiagramControl.Utility;

namespace DriverInstallationWizard.Pages
{
    using DriverInstallationWizard.Define;

    /// <summary>
    /// Interaction logic for ParamSetting.xaml
    /// </summary>
    public partial class ParamSetting : UserControl
    {
        #region constructor

        public ParamSetting()
        {
            this.InitializeComponent();
            // Work is deferred to Loaded because it walks up the visual parents; Loaded can fire
            // more than once, and each time a fresh page replaces the content.
            Loaded += this.OnLoad;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var parentBasePage = Helper.FindVisualParent<BasePage>(this);
            // Without a BasePage ancestor nothing is created and MyContent keeps whatever it
            // already holds.
            if (parentBasePage != null)
            {
                object control = null;
                var productModuleId = parentBasePage.ProductModuleID;
                // Module ID 777 overrides the mode type and always gets the gear setting page.
                if (productModuleId == 777)
                {
                    control = new GearSettingWizardPage();
                }
                else
                {
                    var modeType = parentBasePage.ControlModeType;
                    // Mode types not listed below leave control null, so the Frame ends up with no
                    // content.
                    switch (modeType)
                    {
                        case ParamSettingType.Speed_SourceA:
                        case ParamSettingType.Speed_SourceB:
                        case ParamSettingType.Speed_SourceAAndB:
                        case ParamSettingType.Speed_SourceAOrB:
                        case ParamSettingType.Speed_SourceCommunacation:
                            control = new SpeedModeWizardPage();
                            break;
                        case ParamSettingType.Position_Pulse:
                        case ParamSettingType.Position_StepByStep:
                        case ParamSettingType.Position_MultiFragment:
                            control = new PositionWizardPage();
                            break;
                        case ParamSettingType.Torque_SourceA:
                        case ParamSettingType.Torque_SourceB:
                        case ParamSettingType.Torque_SourceAAndB:
                        case ParamSettingType.Torque_SourceAOrB:
                        case ParamSettingType.Torque_SourceCommunacation:
                            control = new TorqueModeWizardPage();
                            break;
                    }
                }

                this.MyContent.Content = new Frame { Content = control };
            }
        }

        #endregion
    }
}
