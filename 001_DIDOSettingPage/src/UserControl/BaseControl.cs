/*
 * Base for DI/DO indicator controls that show one signal's function name and on/off state, and
 * that expose bindable flags for the force buttons. SetMsg supplies the addresses and the function
 * description. Offset and IsLowValid choose which status bit to test and which level counts as on.
 * UpdtateStatus reads values through the PageView field, maps the function value to a name, and
 * sets IsOn from the chosen bit. Each property change raises PropertyChanged for bindings.
 */
using InoFunctionDiagramControl.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;

namespace DIDOSettingPage.UserControl
{
    public class BaseControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Must be assigned before UpdtateStatus runs, which dereferences it without a null check.
        /// </summary>
        protected PageView PageView;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns a with bit iBitOffset set when flag is true, or cleared when it is false. For
        /// example, a = 5 (binary 101) at offset 1 with true gives 7, and a = 5 at offset 0 with
        /// false gives 4.
        /// </summary>
        protected int SetBitVal(int iBitOffset, int a, bool flag)
        {
            if (flag)
            {
                a |= (1 << iBitOffset);
            }
            else
            {
                a &= ~(1 << iBitOffset);
            }
            return a;
        }

        /// <summary>
        /// When true, a status bit of 0 means on and a bit of 1 means off. IsValid reads this flag.
        /// </summary>
        public bool IsLowValid
        {
            get;
            set;
        }

        private bool _isEanbleForce =true;
        /// <summary>
        /// 是否使能强制
        /// </summary>
        public bool IsEnableForce
        {
            get
            {
                return _isEanbleForce;
            }
            set
            {
                _isEanbleForce = value;
                OnPropertyChanged("IsEnableForce");
            }
        }

        private bool _isShowForce = true;
        /// <summary>
        /// 显示强制按钮
        /// </summary>
        public bool IsShowForce
        {
            get
            {
                return _isShowForce;
            }
            set
            {
                _isShowForce = value;
                OnPropertyChanged("IsShowForce");
            }
        }

        private string _funcName;
        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName
        {
            get { return _funcName; }
            set
            {
                _funcName = value;
                OnPropertyChanged("FuncName");
            }
        }
        /// <summary>
        /// 功能地址
        /// </summary>
        /// 
        protected int FuncAddr { get; set; }
        /// <summary>
        /// 信号状态
        /// </summary>
        protected int StatusAddr
        {
            get;
            set;
        }
        //强制值
        protected int ForceAddr
        {
            get;
            set;
        }

        /// <summary>
        /// DI 功能描述
        /// </summary>
        private VariableInfo_Iner _digitalFunction;  // 数字量功能描述
 
        /// <summary>
        /// Must be called before UpdtateStatus, which reads all four values; SetMsg does not
        /// refresh the display itself.
        /// </summary>
        public void SetMsg(int funcAddr, int statusAddr, int forceAddr, VariableInfo_Iner digitalFunction)
        {
            this.FuncAddr = funcAddr;
            this.StatusAddr = statusAddr;
            this.ForceAddr = forceAddr;
            this._digitalFunction = digitalFunction;
        }
        /// <summary>
        /// DI信号偏移
        /// </summary>
        public int Offset { get; set; }

        public void SetOn(bool bOn)
        {
            this.IsOn = bOn;
        }

        private bool _isOn;
        public bool IsOn
        {
            get
            {
                return this._isOn;
            }
            set
            {
                this._isOn = value;
                OnPropertyChanged("IsOn");
            }
        }

        public void UpdtateStatus()
        {

            double dbVal = PageView.GetVariableValue(FuncAddr.ToString());
            // Items is copied to a list and searched for the first entry whose ItemVal lies within
            // 0.000001 of the value read, because that value arrives as a double.
            VariableItem_Iner hRuleValue = _digitalFunction.Items.ToList().Find(obj => { return Math.Abs(obj.ItemVal - dbVal) < 0.000001; });
            // With no matching entry, FuncName and IsOn both keep their previous values.
            if(hRuleValue==null)
            {
                return;
            }
            FuncName = hRuleValue.ItemName;
            double iValue = PageView.GetVariableValue(StatusAddr.ToString());
            // The cast truncates any fraction before the bits are examined.
            int iInitStatus = (int)iValue;
            SetOn(IsValid(iInitStatus, Offset));
        }

        private bool IsValid(int iVal, int iBitOffset)
        {
            // Shifts the chosen bit down to position 0 and masks it off. For example, iVal = 5
            // (binary 101) at offset 1 gives 0, which counts as on when IsLowValid is true.
            int iBitVal = (iVal >> iBitOffset) & 0x00000001;
            return iBitVal == (this.IsLowValid ? 0 : 1);
        }

    }
}
