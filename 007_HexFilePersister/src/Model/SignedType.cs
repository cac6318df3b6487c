namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数显示类型是否有符号数、浮点数等
    /// </summary>
    public enum SignedType
    {
        /// <summary>
        /// 无符号数
        /// </summary>
        Unsigned = 0,
        /// <summary>
        /// 有符号数
        /// </summary>
        Signed = 1,
        /// <summary>
        /// 浮点数
        /// </summary>
        Float = 2
    }
}
