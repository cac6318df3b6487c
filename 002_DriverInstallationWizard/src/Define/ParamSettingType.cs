namespace DriverInstallationWizard.Define
{
    /// <summary>
    /// The control mode and command source chosen in the control mode step. ParamSetting picks the
    /// parameter wizard from it.
    /// </summary>
    public enum ParamSettingType
    {
        Speed_SourceA,
        Speed_SourceB,
        Speed_SourceAAndB,
        Speed_SourceAOrB,
        Speed_SourceCommunacation,
        Position_Pulse,
        Position_StepByStep,
        Position_MultiFragment,
        Torque_SourceA,
        Torque_SourceB,
        Torque_SourceAAndB,
        Torque_SourceAOrB,
        Torque_SourceCommunacation,
    }
}
