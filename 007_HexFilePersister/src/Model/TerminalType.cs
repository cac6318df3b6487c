namespace HexFilePersister.Model
{
    /// <summary>
    /// 数字或模拟输入输出口的类型
    /// </summary>
    public enum TerminalType
    {
        /// <summary>
        /// None is zero, so a default-initialized terminal field reads as no terminal.
        /// </summary>
        None = 0,
        /// <summary>
        /// MCU本体DI
        /// </summary>
        MCU_Input = 1,
        /// <summary>
        /// MCU本体DO
        /// </summary>
        MCU_Output = 2,
        /// <summary>
        /// PLC卡输入
        /// </summary>
        PLC_Input = 3,
        /// <summary>
        /// PLC卡输出
        /// </summary>
        PLC_Output = 4,
        /// <summary>
        /// 模拟输入
        /// </summary>
        AnalogInput = 5,
        /// <summary>
        /// 模拟输出
        /// </summary>
        AnalogOutput = 6,
        /// <summary>
        /// 虚拟DI
        /// </summary>
        VirtualDI = 7,
        /// <summary>
        /// 虚拟DO
        /// </summary>
        VirtualDO = 8,
    }
}
