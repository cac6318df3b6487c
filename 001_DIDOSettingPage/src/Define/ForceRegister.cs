namespace DIDOSettingPage.Define
{
    /// <summary>
    /// DI/DO force registers.
    /// </summary>
    public enum BaseReg
    {
        /// <summary>
        /// Force mode: see DidoValue DISABLE, ENABLE (inputs), FORCE_OUTPUT.
        /// </summary>
        DIDO_FORCE_ENABLE = 3345,

        /// <summary>
        /// Forced DI levels, one bit per DI.
        /// </summary>
        DIDO_FORCE_EVENT = 3346,

        /// <summary>
        /// Forced DO levels, one bit per DO.
        /// </summary>
        DIDO_FORCE_VALUE = 3347,
    }

    /// <summary>
    /// Values written to the force registers.
    /// </summary>
    public enum DidoValue
    {
        DISABLE = 0,
        ENABLE = 1,
        FORCE_OUTPUT = 2,

        /// <summary>
        /// 0x1FF, the nine DI bits.
        /// </summary>
        FORCE_EVENT_ALL = 511,
    }

    /// <summary>
    /// Bit offset of each terminal in the status and force words.
    /// </summary>
    public enum DIDO
    {
        DI1_OFFSET = 0,
        DI2_OFFSET = 1,
        DI3_OFFSET = 2,
        DI4_OFFSET = 3,
        DI5_OFFSET = 4,
        DI8_OFFSET = 7,
        DI9_OFFSET = 8,

        DO1_OFFSET = 0,
        DO2_OFFSET = 1,
        DO3_OFFSET = 2,
        DO4_OFFSET = 3,
        DO5_OFFSET = 4,
    }
}
