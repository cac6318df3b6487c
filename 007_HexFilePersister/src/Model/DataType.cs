/*
 * Names two display bases for a value, Decimal as 0 and Hex as 1.
 */
using System;

namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数值的表现形式，如：10进制和16进制等。
    /// </summary>
    public enum DataType
    {
        Decimal = 0,
        Hex = 1,
    }
    
}
