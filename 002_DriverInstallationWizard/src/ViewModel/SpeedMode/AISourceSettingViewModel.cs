using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    /// <summary>
    /// Analog speed scaling page: the torque wizard's analog page, whose out-of-range message is
    /// already the speed command's. It is shown through that page's view.
    /// </summary>
    class AISourceSettingViewModel : TorqueMode.AISourceSettingViewModel
    {
        public AISourceSettingViewModel(BasePage basePage, int iSpecifyAddr)
            : base(basePage, iSpecifyAddr)
        {
        }
    }
}
