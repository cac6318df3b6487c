using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InoFunctionDiagramControl.Interface
{
    /// <summary>
    /// The variable access a page view gets from its host. Addresses are decimal text ("770").
    /// </summary>
    public interface IVariableInterop
    {
        /// <summary>
        /// 获取指定变量的值
        /// </summary>
        double GetVariableValue(string address);

        /// <summary>
        /// 写变量的值
        /// </summary>
        bool WriteVariableValue(string address, double value);

        /// <summary>
        /// 读变量的值
        /// </summary>
        double ReadVariableValue(string address);

        /// <summary>
        /// 获取指定变量的信息
        /// </summary>
        VariableInfo_Iner GetVarInfo(string address);

        /// <summary>
        /// Saves the variables' addresses and current values to a file.
        /// </summary>
        void SaveVars(string strFilePath, Collection<VariableInfo_Iner> lstVar);

        /// <summary>
        /// Downloads the variables' current values to the drive.
        /// </summary>
        void DownloadVars(VariableInfo_Iner[] lstVar);

        /// <summary>
        /// 获取界面上绑定的变量地址集合
        /// </summary>
        IList<string> GetBindingVariableIdCollection();
    }
}
