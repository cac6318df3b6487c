namespace DIDOSettingPage.View
{
    /// <summary>
    /// Drive addresses of DIDOMonitorView, as const ints so that ToString gives the address text
    /// ("770") the host expects. The DI/DO watch addresses are the function parameters, the
    /// PP_Dido registers the force mode and the forced DI and DO words.
    /// </summary>
    public static class VariableAddress
    {
        public const int DF_Dido_DI_Watch1 = 770;
        public const int DF_Dido_DI_Watch2 = 772;
        public const int DF_Dido_DI_Watch3 = 774;
        public const int DF_Dido_DI_Watch4 = 776;
        public const int DF_Dido_DI_Watch5 = 778;
        public const int DF_Dido_DI_Watch6 = 780;
        public const int DF_Dido_DI_Watch7 = 782;
        public const int DF_Dido_DI_Watch8 = 784;
        public const int DF_Dido_DI_Watch9 = 786;

        public const int DF_Dido_DO_Watch1 = 1024;
        public const int DF_Dido_DO_Watch2 = 1026;
        public const int DF_Dido_DO_Watch3 = 1028;
        public const int DF_Dido_DO_Watch4 = 1030;
        public const int DF_Dido_DO_Watch5 = 1032;

        public const int PP_Dido_Mode = 3345;
        public const int PP_Dido_Valid = 3346;
        public const int PP_Dido_InactiveMask = 3347;
    }

    /// <summary>
    /// Values of PP_Dido_Mode.
    /// </summary>
    public enum IODebuggingMode
    {
        Default = 0,
        Input = 1,
        Output = 2,
    }

    /// <summary>
    /// Values of the control mode word (2909).
    /// </summary>
    public enum WordByte_3000_3002
    {
        Mode_T = 1,
        Mode_V = 2,
        Mode_P = 4,
    }
}
