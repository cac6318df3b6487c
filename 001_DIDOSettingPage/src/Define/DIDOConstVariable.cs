namespace DIDOSettingPage.Define
{
    /// <summary>
    /// Drive function codes used by the 620N panel. Codes no file gives stay 0 (no function)
    /// until they are known: FUNC_EXT_SENSOR_INPUT, FUNC_REFERENCE_POINT_POSITION, FUNC_PAUSE,
    /// FUNC_ZERO_SPEED_SIGNAL.
    /// </summary>
    public enum DIDOConstVariable
    {
        FUNC_NONE = 0,

        /// <summary>
        /// 急停 (15, as DIDOSettingControl's presets give it).
        /// </summary>
        FUNC_EMERGENCY_STOP = 15,

        FUNC_EXT_SENSOR_INPUT = 0,
        FUNC_REFERENCE_POINT_POSITION = 0,
        FUNC_PAUSE = 0,
        FUNC_ZERO_SPEED_SIGNAL = 0,
    }
}
