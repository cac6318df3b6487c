namespace HexFilePersister.Model
{
    /// <summary>
    /// Member values equal the byte width, so the value can be used directly as a size.
    /// </summary>
    public enum ValueType1
    {
        /// <summary>
        /// 1Byte
        /// </summary>
        ByteType=1,
        /// <summary>
        /// 2Byte
        /// </summary>
        ShortType=2
    }
}
