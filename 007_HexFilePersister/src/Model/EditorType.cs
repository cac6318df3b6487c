namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数对应的编辑器类型
    /// </summary>
    public enum EditorType
    {
        /// <summary>
        /// 当行类型为：General时
        /// </summary>
        General = 0,
        /// <summary>
        /// 当行类型为：DropList时
        /// </summary>
        DropList = 1,
        /// <summary>
        /// Values 0 and 1 match ParaType General and DropList; 7 through 9 are skipped before
        /// InValid.
        /// </summary>
        Bit = 2,
        BitDropList = 3,
        FiveSegmentDropList = 4,
        FiveSegmentBit = 5,
        FiveSegmentBitDropList = 6,
        InValid = 10
    }    
}
