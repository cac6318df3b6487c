using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using InoFunctionDiagramControl.Interface;

namespace InoFunctionDiagramControl.View
{
    /// <summary>
    /// The page a host shows. The host sets Interop and the product IDs after the constructor;
    /// the variable calls forward to Interop and, without one, give NaN, false, null or do nothing.
    /// </summary>
    public class PageView : UserControl
    {
        public IVariableInterop Interop { get; set; }

        public uint ProductLineID { get; set; }

        public uint ProductModuleID { get; set; }

        /// <summary>
        /// 获取界面上绑定的变量地址集合
        /// </summary>
        public virtual IList<string> GetBindingVariableIdCollection()
        {
            return new List<string>();
        }

        /// <summary>
        /// Called by the host's refresh timer; the base does nothing.
        /// </summary>
        public virtual void UpdateControlValue()
        {
        }

        public double GetVariableValue(string address)
        {
            return Interop != null ? Interop.GetVariableValue(address) : double.NaN;
        }

        public double ReadVariableValue(string address)
        {
            return Interop != null ? Interop.ReadVariableValue(address) : double.NaN;
        }

        public VariableInfo_Iner GetVariableInfo(string address)
        {
            return Interop != null ? Interop.GetVarInfo(address) : null;
        }

        public VariableInfo_Iner GetVarInfo(int address)
        {
            return GetVariableInfo(address.ToString());
        }

        public double GetVarVal(int address)
        {
            return GetVariableValue(address.ToString());
        }

        public double ReadVal(int address)
        {
            return ReadVariableValue(address.ToString());
        }

        public bool WriteVal(int address, double value)
        {
            return Interop != null && Interop.WriteVariableValue(address.ToString(), value);
        }

        public void DownloadVariables(VariableInfo_Iner[] vars)
        {
            if (Interop != null)
            {
                Interop.DownloadVars(vars);
            }
        }

        public void SaveVariables(string strFilePath, Collection<VariableInfo_Iner> vars)
        {
            if (Interop != null)
            {
                Interop.SaveVars(strFilePath, vars);
            }
        }
    }
}
