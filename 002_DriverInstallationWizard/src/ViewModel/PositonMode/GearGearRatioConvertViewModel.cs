using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Electronic gear ratio page for the rack and pinion (MechanicalType.Mechanical_Gear). It
    /// works as the ball screw page does: pitch, unit length and reduction ratio give the
    /// denominator, the encoder resolution the numerator.
    /// </summary>
    class GearGearRatioConvertViewModel : GearRatioConvertViewModel
    {
        public GearGearRatioConvertViewModel(BasePage basePage)
            : base(basePage)
        {
        }
    }
}
