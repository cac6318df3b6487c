namespace DIDOSettingPage.Define
{
    /// <summary>
    /// Values of the drive's control mode word (2909).
    /// </summary>
    public enum ControlMode
    {
        TORQUE_MODE = 1,
        SPEED_MODE = 2,
        POSITION_MODE = 4,
    }
}
