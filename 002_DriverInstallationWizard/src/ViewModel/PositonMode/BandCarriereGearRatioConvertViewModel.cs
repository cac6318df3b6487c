using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Electronic gear ratio page for the belt (MechanicalType.Mechanical_BandCarrier). It
    /// works as the ball screw page does: pitch, unit length and reduction ratio give the
    /// denominator, the encoder resolution the numerator.
    /// </summary>
    class BandCarriereGearRatioConvertViewModel : GearRatioConvertViewModel
    {
        public BandCarriereGearRatioConvertViewModel(BasePage basePage)
            : base(basePage)
        {
        }
    }
}
