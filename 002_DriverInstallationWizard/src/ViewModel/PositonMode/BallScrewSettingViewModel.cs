namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Pitch and speed ratio for the ball screw mechanism, as GearSettingViewModel has them; the wizard
    /// passes all three to the ball screw convert page on Next.
    /// </summary>
    class BallScrewSettingViewModel : GearSettingViewModel
    {
    }
}
