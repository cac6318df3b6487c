namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Mechanism chosen on the advanced position page, in the order of its commands "0" to "5".
    /// </summary>
    public enum MechanicalType
    {
        Mechanical_BallScrew,       // 滚珠丝杠
        Mechanical_CircularTable,   // 圆形台
        Mechanical_BandCarrier,     // 皮带
        Mechanical_Gear,            // 齿条齿轮
        Mechanical_Roller,          // 辊轴进给
        Mechanical_ELSE,            // 其他
    }
}
