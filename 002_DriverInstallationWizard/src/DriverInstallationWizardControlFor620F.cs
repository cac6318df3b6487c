namespace DriverInstallationWizard
{
    /// <summary>
    /// The wizard of module 777: the same steps as DriverInstallationWizardControl; its parameter
    /// step is the gear ratio page, which ParamSetting picks for 777.
    /// </summary>
    public class DriverInstallationWizardControlFor620F : DriverInstallationWizardControl
    {
        public DriverInstallationWizardControlFor620F(int intLanguageLCID)
            : base(intLanguageLCID)
        {
        }
    }
}
