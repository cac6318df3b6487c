namespace JalnoNia.Interop
{
    /// <summary>
    /// managewindow中提供给管理面向章的互评性接口
    /// </summary>
    public interface IManageWindowInterop
    {
        double GetVarValue(string varAddress);
        bool WriteVarValue(string varAddress, double value);
        double ReadVarValue(string varAddress);
        VariableInfo GetVarInfo(string varAddress);
        /// <summary>
        /// Both take the array by ref so the host may replace it in place.
        /// </summary>
        void SaveVarsLocal(string strFilePath, ref VariableInfo[] arrVars);
        void DownloadVars(ref VariableInfo[] arrVars);

    }
    /// <summary>
    /// 变量结构
    /// </summary>
    public struct VariableInfo
    {
        /// <summary>
        /// 变量名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 变量地址
        /// </summary>
        public int Addr;
        /// <summary>
        /// 当前值
        /// </summary>
        public double CurrentVal;
        /// <summary>
        /// 最小值
        /// </summary>
        public double MinVal;
        /// <summary>
        /// 默认值
        /// </summary>
        public double DefaultVal;
        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxVal;
        /// <summary>
        /// 变量精度
        /// </summary>
        public int Precision;
        /// <summary>
        /// 变量单位名称
        /// </summary>
        public string UnitName;
        /// <summary>
        /// 离散选项对象列表
        /// </summary>
        public VariableItem[] Items;
    }

    /// <summary>
    /// One discrete option of a variable, pairing a numeric value with its display name.
    /// </summary>
    public struct VariableItem
    {
        public double ItemVal;

        public string ItemName;
    }
}
