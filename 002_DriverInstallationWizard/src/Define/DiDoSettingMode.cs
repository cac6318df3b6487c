namespace DriverInstallationWizard.Define
{
    /// <summary>
    /// Which panes the DI/DO wizard appends after its mode page.
    /// </summary>
    public enum DiDoSettingMode
    {
        OnlyHardwareDido,
        OnlyVDido,
        BothHardwareAndVirtual,
    }
}
