/*
 * Adapts the host's IManageWindowInterop to the IVariableInterop interface that page views call.
 * Initialize picks a PageView from the item ID and product module ID and points its Interop back
 * at this object, so the page's variable reads, writes, saves and downloads all pass through here.
 * A one-second DispatcherTimer, started and stopped through MainControl, asks the page to refresh
 * its controls. Destroy drops the interop reference, after which value reads return NaN, writes
 * return false and no call reaches the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using DriverInstallationWizard;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using JalnoNia.Interop;
namespace JalnoNia.ViewModel
{
    public class MainViewModel : IVariableInterop
    {
        private JalnoNia.Interop.IManageWindowInterop _interop;

        private DispatcherTimer _timer;

        public uint ProductLineID { get; set; }
        public uint ProductModuleID { get; set; }

        /// <summary>
        /// 当前应用的语言资源信息值
        /// </summary>
        private Int32 _languageLCID;
        public MainViewModel(JalnoNia.Interop.IManageWindowInterop interop, string moduleGuid, string itemId, uint uiProductID, uint uiModuleID, int iLanguageLCID)
        {
            this._interop = interop;
            ProductLineID = uiProductID;
            ProductModuleID = uiModuleID;
            _languageLCID = iLanguageLCID;
            this.Initialize(moduleGuid, itemId);
        }

        public void StartRefreshVariableValue()
        {
            // Stopping first means repeated Start calls replace the running timer instead of
            // leaving an old one ticking alongside the new one.
            StopRefreshVariableValue();
            _timer = new DispatcherTimer();
            this._timer.Tick += OnTimerTick;
            // The interval is 1000 milliseconds, so the page refreshes about once a second; ticks
            // run on the dispatcher of the thread that called Start.
            this._timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            this._timer.Start();
        }

        public void StopRefreshVariableValue()
        {
            if (this._timer != null)
            {
                this._timer.Stop();
                // Nulling the field lets Stop be called again, or before any Start, without
                // effect.
                this._timer = null;
            }
        }

        public PageView PageView { get; private set; }
        #region IVariableInterop Members

        /// <summary>
        /// 获取指定变量的值
        /// </summary>
        /// <param name="varAddress">变量的地址字符串</param>
        /// <returns>获取失败返回double.NaN</returns>
        public double GetVariableValue(string address)
        {
            // When there is no interop, for example after Destroy, NaN signals the failure instead
            // of an exception.
            if (this._interop != null)
            {
                return this._interop.GetVarValue(address);
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// 写变量的值
        /// </summary>
        /// <param name="varAddress"> 变量的地址字符串</param>
        /// <param name="value"> 变量写入的值</param>
        /// <returns>成功返回true,失败返回false</returns>
        public bool WriteVariableValue(string address, double value)
        {
            if (this._interop != null)
            {
                return this._interop.WriteVarValue(address, value);
            }
            return false;

        }

        /// <summary>
        /// 读变量的值
        /// </summary>
        /// <param name="varAddress"> 变量的地址字符串</param>
        /// <returns>成功返回true,失败返回false</returns>
        public double ReadVariableValue(string address)
        {
            if (this._interop != null)
            {
                return this._interop.ReadVarValue(address);
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// 获取指定变量的信息
        /// </summary>
        /// <param name="varAddress">变量的地址字符串</param>
        /// <returns>获取失败返回null</returns>
        public VariableInfo_Iner GetVarInfo(string address)
        {
            // Without an interop, this new object is returned with none of its fields assigned.
            VariableInfo_Iner variable = new VariableInfo_Iner();
            if (this._interop != null)
            {
                // VariableInfo is a struct, so var is never null here, but var.Items may be null
                // when the host leaves it unset, and the loop below then adds no items.
                VariableInfo var = this._interop.GetVarInfo(address);
                variable.Name = var.Name;
                variable.MinVal = var.MinVal;
                variable.MaxVal = var.MaxVal;
                variable.DefaultVal = var.DefaultVal;
                // The address string must be a decimal integer: "12" becomes 12, while a value
                // such as "D12" makes int.Parse throw.
                variable.Addr = int.Parse(address);
                variable.UnitName = var.UnitName;
                variable.Precision = var.Precision;
                // A fresh item collection is built on each call, so callers never share the host's
                // array.
                variable.Items = new System.Collections.ObjectModel.Collection<VariableItem_Iner>();
                for (var i = 0; var.Items != null && i < var.Items.Length; i++)
                {
                    VariableItem_Iner item = new VariableItem_Iner();
                    item.ItemName = var.Items[i].ItemName;
                    item.ItemVal = var.Items[i].ItemVal;
                    variable.Items.Add(item);
                }
            }
            return variable;
        }

        public void SaveVars(string strFilePath, System.Collections.ObjectModel.Collection<VariableInfo_Iner> lstVar)
        {
            System.Collections.ObjectModel.Collection<VariableInfo> lsttmpVar = new System.Collections.ObjectModel.Collection<VariableInfo>();
            foreach (VariableInfo_Iner item in lstVar)
            {
                // Only Addr and CurentVal are carried over; the other VariableInfo fields keep
                // their defaults, such as a null Name and zero limits.
                VariableInfo var = new VariableInfo();
                var.Addr = item.Addr;
                var.CurrentVal = item.CurentVal;
                lsttmpVar.Add(var);
            }
            if (this._interop != null)
            {
                // The collection is copied to an array because the host method takes the array by
                // ref.
                VariableInfo[] arrayVars = lsttmpVar.ToArray();
                this._interop.SaveVarsLocal(strFilePath, ref arrayVars);
            }
        }

        public void DownloadVars(VariableInfo_Iner[] lstVar)
        {
            System.Collections.ObjectModel.Collection<VariableInfo> lsttmpVar = new System.Collections.ObjectModel.Collection<VariableInfo>();
            foreach (VariableInfo_Iner item in lstVar)
            {
                VariableInfo var = new VariableInfo();
                var.Addr = item.Addr;
                var.CurrentVal = item.CurentVal;
                lsttmpVar.Add(var);
            }
            if (this._interop != null)
            {
                VariableInfo[] arrayVars = lsttmpVar.ToArray();
                this._interop.DownloadVars(ref arrayVars);
            }
        }

        /// <summary>
        /// 获取界面上绑定的变量地址集合
        /// </summary>
        /// <returns>绑定的变量地址集合</returns>
        public System.Collections.Generic.IList<string> GetBindingVariableIdCollection()
        {
            if (this.PageView != null)
            {
                // Returns null when no page exists; MainControl turns that into an empty list.
                return this.PageView.GetBindingVariableIdCollection();
            }
            return null;
        }

        #endregion

        private void Initialize(string moduleGuid, string itemId)
        {
            // The item ID checks are separate ifs, but the two IDs differ, so at most one matches.
            // An unknown ID leaves PageView null: MainControl shows no page, refresh ticks do
            // nothing and the binding ID lookup returns null.
            if ("DriverInstallWizard" == itemId)
            {
                // Module IDs 264 and 777 each get a dedicated wizard control; every other module
                // uses the general DriverInstallationWizardControl.
                if (ProductModuleID == 264u)
                {
                    this.PageView = new DriverInstallationWizardControlFor620N(_languageLCID);
                }
                else if(ProductModuleID == 777u)
                {
                    this.PageView = new DriverInstallationWizardControlFor620F(_languageLCID);
                }
                else
                {
                    this.PageView = new DriverInstallationWizardControl(_languageLCID);
                }
            }
            if ("DIDOSetting" == itemId)
            {
                this.PageView = new DIDOSettingPage.DidoManageControl(_languageLCID);
            }
            if (this.PageView != null)
            {
                // These are assigned after construction, so while its constructor runs the page
                // has only the language ID and no Interop or product IDs.
                this.PageView.Interop = this;
                this.PageView.ProductLineID = ProductLineID;
                this.PageView.ProductModuleID = ProductModuleID;
            }

        }

        private void OnTimerTick(object sender, EventArgs e)
        {           
            UpdateControlValue();
        }

        private void UpdateControlValue()
        {
            // Runs on each timer tick; without a page the tick does nothing.
            if (this.PageView != null)
            {
                this.PageView.UpdateControlValue();
            }
        }

        public void Destroy()
        {
            if (this._interop != null)
            {
                this._interop = null;
            }
        }
    }
}
