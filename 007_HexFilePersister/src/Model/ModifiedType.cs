namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数可修改类型
    /// </summary>
    public enum ModifiedType
    {
        /// <summary>
        /// 任何阶段均可修改
        /// </summary>
        Any = 0,
        /// <summary>
        /// 允许停机修改
        /// </summary>
        StopAllowed = 1,
        /// <summary>
        /// 不允许修改
        /// </summary>
        NotAllowed = 2
    }
}
