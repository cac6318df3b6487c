namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// The wizard step whose variables BasePage.OnNotifyApplyed receives.
    /// </summary>
    public enum StepType
    {
        Step_EncodeSetting,
        Step_MotorEncoderSetting,
        Step_StopModeSetting,
        Step_BrakingResistorSetting,
        Step_DIDOSetting,
        Step_ControlModeSetting,
        Step_InfoParamSetting,
        Step_MDISetting,
    }
}
