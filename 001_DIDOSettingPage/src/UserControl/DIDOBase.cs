/*
 * Base for user controls that let the user pick a function and a logic option, each from a list of
 * items carrying a numeric ItemVal. UpdateFunctionAndLogic reads the current values from the
 * enclosing PageView at FuncAddr and LogicAddr. It then selects the list item whose ItemVal
 * matches, and each selection setter copies that value into the CurentVal of FuncitonVar or
 * LogicVar. The list and selection setters raise PropertyChanged by property name so XAML bindings
 * refresh.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.UserControl
{
    public abstract class DIDOBase : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        protected int FuncAddr; // Function的寄存器地址
        protected int LogicAddr;// Logic的寄存器地址
        protected VariableInfo_Iner VarInfoFunciton;// funciton的属性
        protected VariableInfo_Iner VarInfoLogic;// logic的属性

        /// <summary>
        /// Written only by SetFuncVal, which stores the integer code as a double.
        /// </summary>
        protected double SelVal; // 通过code码选择设定具体功能

        /// <summary>
        /// Both lists are created lazily by their getters, so those getters never return null.
        /// </summary>
        protected Collection<VariableItem_Iner> _lstDIDOFunciton;
        protected Collection<VariableItem_Iner> _lstLogic;
        protected VariableItem_Iner _selectFunction;
        protected VariableItem_Iner _selectLogic;
        public DIDOBase()
        {
            VarInfoFunciton = new VariableInfo_Iner();
            VarInfoLogic = new VariableInfo_Iner();
        }

        /// <summary>
        /// 获取或设置Funciton的属性
        /// </summary>
        public VariableInfo_Iner FuncitonVar
        {
            get { return VarInfoFunciton; }
            // Unlike the list and selection properties, this setter raises no PropertyChanged, so
            // bindings see a new instance only if they re-read it.
            set { VarInfoFunciton = value; }
        }

        /// <summary>
        /// 获取或设置Logic的属性
        /// </summary>
        public VariableInfo_Iner LogicVar
        {
            get { return VarInfoLogic; }
            set { VarInfoLogic = value; }
        }

        /// <summary>
        /// 获取或设置Function集合
        /// </summary>
        public Collection<VariableItem_Iner> DIDOFunctions
        {
            get
            {
                // Creating the list on first read lets bindings and UpdateFunctionAndLogic use it
                // before any list has been assigned.
                if (_lstDIDOFunciton == null)
                {
                    _lstDIDOFunciton = new Collection<VariableItem_Iner>();

                }
                return _lstDIDOFunciton;

            }
            set
            {
                // Assigning a new collection notifies bindings; adding to the existing
                // Collection<T> does not, because that type raises no change events.
                _lstDIDOFunciton = value;
                if (PropertyChanged != null)
                {
                    //注意,该值必须是字符串类型,而且是绑定的属性名称
                    PropertyChanged(this, new PropertyChangedEventArgs("DIDOFunctions"));
                }
            }
        }

        /// <summary>
        /// 获取或设置Logic集合
        /// </summary>
        public Collection<VariableItem_Iner> DIDOLogic
        {
            get
            {
                if (_lstLogic == null)
                {
                    _lstLogic = new Collection<VariableItem_Iner>();
                }

                return _lstLogic;
            }
            set
            {
                _lstLogic = value;
                if (PropertyChanged != null)
                {
                    //注意,该值必须是字符串类型,而且是绑定的属性名称
                    PropertyChanged(this, new PropertyChangedEventArgs("DIDOLogic"));
                }
            }
        }

        /// <summary>
        /// 获取或设置选中Function项
        /// </summary>
        public VariableItem_Iner SelectFunction
        {
            get { return _selectFunction; }
            set
            {
                // A null selection is ignored, so when UpdateFunctionAndLogic finds no matching
                // item, the previous selection and FuncitonVar.CurentVal stay as they were.
                if (value == null)
                    return;
                _selectFunction = value;
                FuncitonVar.CurentVal = _selectFunction.ItemVal;
                if (PropertyChanged != null)
                {
                    //注意,该值必须是字符串类型,而且是绑定的属性名称
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectFunction"));
                }
            }
        }

        /// <summary>
        /// 获取或设置选中Logic项
        /// </summary>
        public VariableItem_Iner SelectLogic
        {
            get { return _selectLogic; }
            set
            {
                // Unlike SelectFunction, null is accepted here: the selection is cleared and
                // PropertyChanged fires, but VarInfoLogic.CurentVal keeps its last value.
                _selectLogic = value;

                if (_selectLogic != null)
                {
                    VarInfoLogic.CurentVal = _selectLogic.ItemVal;
                }

                if (PropertyChanged != null)
                {
                    //注意,该值必须是字符串类型,而且是绑定的属性名称
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectLogic"));
                }
            }
        }

        /// <summary>
        /// 更新Fucntion和Logic集合和当前选择项
        /// </summary>
        public void UpdateFunctionAndLogic()
        {
            // Walks up the visual tree; if the control is not inside a PageView, for example
            // before it is loaded, nothing is read or changed.
            PageView pView = Helper.FindVisualParent<PageView>(this);
            if (pView != null)
            {
                double dbFunc = pView.ReadVariableValue(FuncAddr.ToString());
                if (DIDOFunctions != null)
                {
                    // Takes the first item in list order whose ItemVal is within 0.0001 of the
                    // read value, so a read of 3.00005 matches an item with ItemVal 3; when
                    // nothing matches, Find yields null.
                    var res = DIDOFunctions.ToList().Find(obj =>
                    {
                        return Math.Abs(obj.ItemVal - dbFunc) < 0.0001 ? true : false;
                    });
                    SelectFunction = res;
                }

                // The logic value is read even when the function lookup found no match, so the two
                // selections update independently.
                double dbLogic = pView.ReadVariableValue(LogicAddr.ToString());
                if (DIDOLogic != null)
                {
                    var res = DIDOLogic.ToList().Find(obj =>
                    {
                        return Math.Abs(obj.ItemVal - dbLogic) < 0.0001 ? true : false;
                    });
                    SelectLogic = res;
                }
            }
        }

        /// <summary>
        /// 设置点击的功能值
        /// </summary>
        /// <param name="iFunVal"></param>
        public void SetFuncVal(int iFunVal)
        {
            // Only stores the code; this method neither reads nor writes the device.
            SelVal = iFunVal;
        }

        /// <summary>
        /// 属性改变通知委托
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
