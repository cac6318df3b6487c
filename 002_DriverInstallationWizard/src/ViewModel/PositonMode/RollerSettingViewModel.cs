namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Pitch and speed ratio for the roller feed mechanism, as GearSettingViewModel has them; the
    /// wizard passes all three to the roller feed convert page on Next.
    /// </summary>
    class RollerSettingViewModel : GearSettingViewModel
    {
    }
}
