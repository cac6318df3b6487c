namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数修改的有效方式
    /// </summary>
    public enum ValidityType
    {
        /// <summary>
        /// Zero is None, the default value for an unset field.
        /// </summary>
        None = 0,
        /// <summary>
        /// 立即生效
        /// </summary>
        Immediately = 1,
        /// <summary>
        /// 重新上电后生效
        /// </summary>
        Power = 2,
        /// <summary>
        /// 电机停车后生效
        /// </summary>
        Stop = 3
    }
}
