namespace DIDOSettingPage.Define
{
    /// <summary>
    /// The preset a DI/DO setting panel applies in ResetUI. The wizard's names are the same
    /// presets under its own words, so they equal the members they mean.
    /// </summary>
    public enum DIDOSettingMode
    {
        Position_Pulse,
        Position_StepByStep,
        Position_MultiFragment_MODE0,
        Position_MultiFragment_MODE1,
        Position_MultiFragment_MODE2,
        Position_MultiFragment_MODE3,
        Speed_SourceA,
        Speed_SourceB_MODE0,
        Speed_SourceB_MODE1,
        Speed_SourceAAndB,
        Speed_SourceAOrB,
        Speed_SourceCommunacation,
        Torque_SourceA,
        Torque_SourceB,
        Torque_SourceAAndB,
        Torque_SourceAOrB,
        Torque_SourceCommunacation,

        /// <summary>
        /// Speed source B before its multi-segment run mode is chosen; no preset of its own.
        /// </summary>
        Speed_SourceB,

        /// <summary>
        /// Position multi-segment run modes 0 to 3.
        /// </summary>
        Mode_DoAndCMD9_0 = Position_MultiFragment_MODE0,
        Mode_DoAndCMD9_2 = Position_MultiFragment_MODE1,
        Mode_DoAndCMD9_3 = Position_MultiFragment_MODE2,
        Mode_DoAndCMD9_4 = Position_MultiFragment_MODE3,

        /// <summary>
        /// Speed multi-segment run by DI selection (segment-select functions on the DIs).
        /// </summary>
        MultiSegmentSpecifyFun = Speed_SourceB_MODE0,

        /// <summary>
        /// Speed multi-segment run without DI selection.
        /// </summary>
        MultiSegmentUse = Speed_SourceB_MODE1,
    }
}
