namespace DriverInstallationWizard.Define
{
    /// <summary>
    /// Item values of the command source parameters: speed at 1538, torque at 1794, position at
    /// 1280. Each group counts from 0, so members of different groups share values.
    /// </summary>
    public enum ControlModeEnum
    {
        Speed_SourceA = 0,              // 外部模拟量 A
        Speed_SourceB = 1,              // 外部模拟量 B
        Speed_SourceAAndB = 2,          // A 和 B
        Speed_SourceAOrB = 3,           // A 或 B
        Speed_SourceCommunacation = 4,  // 通讯

        Torque_SourceA = 0,
        Torque_SourceB = 1,
        Torque_SourceAAndB = 2,
        Torque_SourceAOrB = 3,
        Torque_SourceCommunacation = 4,

        Position_Pulse = 0,             // 脉冲指令
        Position_StepByStep = 1,        // 步进量
        Position_MultiFragment = 2,     // 多段位置
    }
}
