/*
 * Classifies a parameter by kind with explicit, non-contiguous codes: general and drop-list
 * values, bit fields, terminal groups, hex and five-segment variants, signed, fault, reserved,
 * date and time.
 */
namespace HexFilePersister.Model
{
    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParaType
    {
        General = 0,
        DropList = 1,
        Bit = 2,
        BitDropList = 3,
        Input_MCU_Terminals = 5,       
        Input_PLC_Terminals = 6,
        Output_MCU_Terminals = 7,
        Output_PLC_Terminals = 8,
        AnalogInput_Terminals = 9,
        AnalogOutput_Terminals = 10,
        VirtualDI_Terminals = 11,
        VirtualDO_Terminals = 12,
        /// <summary>
        /// Codes 13 to 19 have no member, so casting one gives an unnamed value.
        /// </summary>
        GeneralHex = 20,
        DropListHex = 21,
        FiveSegmentDecimal = 25,
        FiveSegmentHex = 26,
        FiveSegmentHex_Bit = 29,
        FiveSegmentDecimal_Bit = 30,
        FiveSegmentDecimal_Bit_DropList = 31,
        FiveSegmentHex_Bit_DropList = 32,
        SignedPara = 33,
        Fault = 35,
        Reserve = 40,
        Date=44,
        Time=45
    }
    
}
