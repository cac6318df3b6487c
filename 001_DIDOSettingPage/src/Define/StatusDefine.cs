namespace DIDOSettingPage.Define
{
    // Drive function codes the 660 panel presets put on each terminal. A code is given where a
    // file names it: DIDOSettingControl's comments (2 脉冲输入, 1 方向输入, 9 brake release) and
    // its presets for the same step (20 step-by-step, 4 source A/B switch). The other members
    // have no source in the files and stay 0 (no function) until their codes are known.

    public enum DI1StatusDefine
    {
        PosPulsePulseDi = 2,
        SpdSrcAVcmdSpd2 = 0,
    }

    public enum DI2StatusDefine
    {
        PosPulseSignDi = 1,
        SpdSrcAVcmdSpd3 = 0,
    }

    public enum DI3StatusDefine
    {
        PosPulseClrDi = 0,
        PosMultiBit2 = 0,
        SpdVZero = 0,
        TqDI_SpeedLimit = 0,
    }

    public enum DI4StatusDefine
    {
        PosPulseGainDi = 0,
        PosMultiBit3 = 0,
        SpdSrcASCPM = 0,
    }

    public enum DI5StatusDefine
    {
        PosPulseTCmdDi = 0,
        SpdVcmdPolarity = 0,
    }

    public enum DI8StatusDefine
    {
        None = 0,
        PosStepByStepStop = 20,
        PosMultiBit1 = 0,
        PosMultiBit4 = 0,
        SpdSrcAorB_PTP = 4,
        SpdSrcB_DI_CWSpd = 0,
    }

    public enum DI9StatusDefine
    {
        None = 0,
        PosMultiBit0 = 0,
        PosMultiBit5 = 0,
        SpdSrcB_DI_CCW = 0,
    }

    public enum DO1StatusDefine
    {
        PosServoAlarm = 0,
        SpdServoAlarm = 0,
    }

    public enum DO2StatusDefine
    {
        PosServoReady = 0,
        SpdServoReady = 0,
        TqDO_ZSPD = 0,
    }

    public enum DO3StatusDefine
    {
        None = 0,
        BRK_OFF = 9,
    }

    public enum DO4StatusDefine
    {
        None = 0,
        PosServoOnLock = 0,
        SpdARriveAndSCOn = 0,
    }

    public enum DO5StatusDefine
    {
        None = 0,
        SpdMCOut = 0,
    }
}
