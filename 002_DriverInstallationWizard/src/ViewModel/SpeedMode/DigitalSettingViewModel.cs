using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    /// <summary>
    /// Speed command keyboard setting page: the torque page's value and range check, with the
    /// speed command's out-of-range message. It is shown through the torque page's view.
    /// </summary>
    class DigitalSettingViewModel : TorqueMode.DigitalSettingViewModel
    {
        public DigitalSettingViewModel(BasePage basePage, int iSpeedCommandKeyboardSetting)
            : base(basePage, iSpeedCommandKeyboardSetting)
        {
            _boundaryKey = "SpeedInstruction10BoundaryFormat";
        }
    }
}
