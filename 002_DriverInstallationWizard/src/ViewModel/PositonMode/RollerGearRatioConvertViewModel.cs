using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Electronic gear ratio page for the roller feed (MechanicalType.Mechanical_Roller). It
    /// works as the ball screw page does: pitch, unit length and reduction ratio give the
    /// denominator, the encoder resolution the numerator.
    /// </summary>
    class RollerGearRatioConvertViewModel : GearRatioConvertViewModel
    {
        public RollerGearRatioConvertViewModel(BasePage basePage)
            : base(basePage)
        {
        }
    }
}
