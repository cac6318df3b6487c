/*
 * Fixed drive parameter addresses for the DI and DO terminal settings, kept as public constants
 * for code that reads or writes a terminal's function and logic parameters.
 */
namespace DIDOSettingPage.Define
{
    /// <summary>
    /// DI/DO parameter addresses. Each terminal has a function address and the logic address
    /// after it: DIn at 770 + 2(n-1), DOn at 1024 + 2(n-1).
    /// </summary>
    public class InOutFunctionUiControllerBase
    {
        /// <summary>
        /// Each base equals the first terminal's function address, so terminal n's function is base
        /// + 2(n-1): DI9 gives 770 + 16 = 786.
        /// </summary>
        public const int DI_BASE_ADDR = 770;
        public const int DO_BASE_ADDR = 1024;

        public const int DI1_FUNCTION_ADRR = 770;
        public const int DI1_LOGIC_ADRR = 771;
        public const int DI2_FUNCTION_ADRR = 772;
        public const int DI2_LOGIC_ADRR = 773;
        public const int DI3_FUNCTION_ADRR = 774;
        public const int DI3_LOGIC_ADRR = 775;
        public const int DI4_FUNCTION_ADRR = 776;
        public const int DI4_LOGIC_ADRR = 777;
        public const int DI5_FUNCTION_ADRR = 778;
        public const int DI5_LOGIC_ADRR = 779;
        public const int DI6_FUNCTION_ADRR = 780;
        public const int DI6_LOGIC_ADRR = 781;
        /// <summary>
        /// DI8 follows DI6 at 784, the value the formula gives for n = 8, so 782 and 783 sit
        /// between them without a constant here.
        /// </summary>
        public const int DI8_FUNCTION_ADRR = 784;
        public const int DI8_LOGIC_ADRR = 785;
        public const int DI9_FUNCTION_ADRR = 786;
        public const int DI9_LOGIC_ADRR = 787;

        public const int DO1_FUNCTION_ADRR = 1024;
        public const int DO1_LOGIC_ADRR = 1025;
        public const int DO2_FUNCTION_ADRR = 1026;
        public const int DO2_LOGIC_ADRR = 1027;
        public const int DO3_FUNCTION_ADRR = 1028;
        public const int DO3_LOGIC_ADRR = 1029;
        public const int DO4_FUNCTION_ADRR = 1030;
        public const int DO5_FUNCTION_ADRR = 1032;
    }
}
