/*
 * Shows a live monitor of eight digital inputs and three digital outputs, and lets the user force
 * them while a test mode is active. On load the control finds its PageView ancestor for variable
 * info and register writes, then labels and configures each DI and DO child control. It registers
 * the monitored addresses with the enclosing DidoManageControl and starts a half-second timer that
 * refreshes every child's status. Three check handlers switch between forcing DI, forcing DO and
 * no forcing by writing a mode value to address 3345 and enabling only the matching group's
 * toggles. Stop unregisters the addresses and drops the timer; it runs on unload and on window
 * destruction.
 */
namespace DIDOSettingPage.View
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    using InoFunctionDiagramControl.View;
    using InoFunctionDiagramControl.Utility;
    using InoFunctionDiagramControl.Interface;

    using DIDOSettingPage.UserControl;

    using InoFunctionDiagramControl;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// DIDOMonitorFor520NView.xaml 的交互逻辑
    /// </summary>
    public partial class DIDOMonitorFor520NView : UserControlDisposeBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Status-flag address that every DI child receives in SetMsg and that BindVar and
        /// UnBindVar register and remove; it is set once in the constructor.
        /// </summary>
        private int DIStatusAddr;     //DI状态标志量
        private int DOStatusAddr;     //DO状态标志量 

        /// <summary>
        /// Variable info read from the PageView for addresses 770 and 1024; it stays null when no
        /// PageView ancestor exists, which makes OnTimerTick skip every refresh.
        /// </summary>
        private VariableInfo_Iner _varInfoDiFunc;
        private VariableInfo_Iner _varInfoDoFunc;

        /// <summary>
        /// Created by Start and set back to null by Stop, so a null value means no refresh is
        /// running.
        /// </summary>
        private DispatcherTimer _timer = null;
        private PageView _pageView = null;

        public DIDOMonitorFor520NView()
        {
            // These two values must match what the children read, because they go to SetMsg as the
            // status address and to BindVar and UnBindVar as strings.
            DIStatusAddr = 2819;      //DI状态标志量
            DOStatusAddr = 2821;      //DO状态标志量 

            InitializeComponent();

            // Setup waits for Loaded because the visual-parent lookups in OnLoad and BindVar need
            // the control to be in the visual tree.
            this.Loaded += OnLoad;
            // Unloading stops the timer and unregisters the addresses, so a hidden page stops
            // polling.
            this.Unloaded += (sender, args) =>
            {
                this.Stop();
            };
        }

        /// <summary>
        /// 加载时初始化
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Makes this control the binding source for the XAML.
            this.DataContext = this;

            // Every register write in this class is guarded by a null check on this field, so
            // without a PageView ancestor the forcing buttons change only the UI.
            this._pageView = Helper.FindVisualParent<PageView>(this);
            if (_pageView != null)
            {
                // DI children share the info for the first DI address, and DO children share the
                // info for the first DO address.
                this._varInfoDiFunc = _pageView.GetVariableInfo(770.ToString());
                this._varInfoDoFunc = _pageView.GetVariableInfo(1024.ToString());
            }

            //初始化UI
            InitUI();

            // Start runs after InitUI so the children already have their addresses when the first
            // tick calls UpdtateStatus.
            Start();
        }

        /// <summary>
        /// 绑定变量
        /// </summary>
        private void BindVar()
        {
            // Registration goes through the nearest DidoManageControl ancestor; if there is none,
            // nothing is registered and the method returns quietly.
            DidoManageControl didoPage = Helper.FindVisualParent<DidoManageControl>(this);
            if (didoPage == null)
                return;

            didoPage.AddBindVar(DIStatusAddr.ToString());              
            didoPage.AddBindVar(DOStatusAddr.ToString());

            // This address set must stay identical to the one in UnBindVar and to the SetMsg calls
            // in InitUI. Otherwise a value would be polled but never shown, or left registered
            // after Stop.
            didoPage.AddBindVar(770.ToString());                      //DI1
            didoPage.AddBindVar(772.ToString());                      //DI2
            didoPage.AddBindVar(774.ToString());                      //DI3
            didoPage.AddBindVar(776.ToString());                      //DI4
            didoPage.AddBindVar(778.ToString());                      //DI5
            didoPage.AddBindVar(784.ToString());                      //DI8
            didoPage.AddBindVar(786.ToString());                      //DI9
            didoPage.AddBindVar(780.ToString());                      //DI6

            didoPage.AddBindVar(1024.ToString());                     //DO1
            didoPage.AddBindVar(1026.ToString());                     //DO2
            didoPage.AddBindVar(1028.ToString());                     //DO3

        }

        /// <summary>
        /// 取消绑定变量
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl didoPage = Helper.FindVisualParent<DidoManageControl>(this);
            if (didoPage == null)
                return;

            // Mirrors BindVar address by address; it is called from Stop, which also runs on
            // unload.
            didoPage.RemoveVar(DIStatusAddr.ToString());                   //DI状态标志量
            didoPage.RemoveVar(DOStatusAddr.ToString());                   //DO状态标志量

            didoPage.RemoveVar(770.ToString());                          //DI1
            didoPage.RemoveVar(772.ToString());                          //DI2
            didoPage.RemoveVar(774.ToString());                          //DI3
            didoPage.RemoveVar(776.ToString());                          //DI4
            didoPage.RemoveVar(778.ToString());                          //DI5
            didoPage.RemoveVar(784.ToString());                          //DI8
            didoPage.RemoveVar(786.ToString());                          //DI9
            didoPage.RemoveVar(780.ToString());                          //DI6

            didoPage.RemoveVar(1024.ToString());                         //DO1
            didoPage.RemoveVar(1026.ToString());                         //DO2
            didoPage.RemoveVar(1028.ToString());                         //DO3

        }

        /// <summary>
        /// 释放控件
        /// </summary>
        public override void OnDestroyWindow()
        {
            // Leaves test mode before teardown so forcing is not left active after the window
            // closes.
            if (_pageView != null)
            {
                _pageView.WriteVal(3345, 0);     //激活IO检查 0:退出DIDO测试模式
            }

            Stop();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            // Each label pairs the channel name with a second number shown to the user.
            controlDI1.SetName("DI1 9");
            controlDI2.SetName("DI2 10");
            controlDI3.SetName("DI3 34");
            controlDI4.SetName("DI4 8");
            controlDI5.SetName("DI5 33");
            controlDI6.SetName("DI6 32");
            controlDI8.SetName("DI8 30");
            controlDI9.SetName("DI9 12");
            // The arguments are the channel's own address, the shared DI status address, the DI
            // force address 3346 that StopForceIO resets, and the shared variable info.
            controlDI1.SetMsg(770, DIStatusAddr, 3346, _varInfoDiFunc);       //绑定DI状态标志量地址
            controlDI2.SetMsg(772, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI3.SetMsg(774, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI4.SetMsg(776, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI5.SetMsg(778, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI6.SetMsg(780, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI8.SetMsg(784, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI9.SetMsg(786, DIStatusAddr, 3346, _varInfoDiFunc);
            // Offsets index each channel within the shared status value; no child here uses offset
            // 6, so DI8 and DI9 sit at 7 and 8.
            controlDI1.Offset = 0;
            controlDI2.Offset = 1;
            controlDI3.Offset = 2;
            controlDI4.Offset = 3;
            controlDI5.Offset = 4;
            controlDI6.Offset = 5;
            controlDI8.Offset = 7;
            controlDI9.Offset = 8;
            // Every DI channel here is marked low-valid.
            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;
            controlDI6.IsLowValid = true;
            controlDI8.IsLowValid = true;
            controlDI9.IsLowValid = true;

            // DO labels take two strings, one for the plus terminal and one for the minus
            // terminal.
            controlDO1.SetName("7 DO1+", "6 DO1-");
            controlDO2.SetName("5 DO2+", "4 DO2-");
            controlDO3.SetName("3 DO3+", "2 DO3-");
            // DO offsets 0 to 2 index the channels within the shared DO status value, and their
            // SetMsg calls below use the DO force address 3347.
            controlDO1.Offset = 0;
            controlDO2.Offset = 1;
            controlDO3.Offset = 2;
            controlDO1.IsLowValid = true;
            controlDO2.IsLowValid = true;
            controlDO3.IsLowValid = true;

            //绑定
            controlDO1.SetMsg(1024, DOStatusAddr, 3347, _varInfoDoFunc);     //绑定DO状态标志量地址
            controlDO2.SetMsg(1026, DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO3.SetMsg(1028, DOStatusAddr, 3347, _varInfoDoFunc);

        }

        /// <summary>
        /// 开始
        /// </summary>
        public bool Start()
        {
            BindVar();

            // A DispatcherTimer ticks on the UI thread, so OnTimerTick can touch the child
            // controls directly.
            this._timer = new DispatcherTimer();
            this._timer.Tick += OnTimerTick;
            this._timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            this._timer.Start();

            return true;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // Stop can run twice, on unload and again on destroy; the timer branch does nothing
            // the second time because the field is already null.
            UnBindVar();

            if (this._timer != null)
            {
                this._timer.Stop();
                this._timer = null;
            }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Any exception thrown during a refresh is swallowed, so the timer keeps ticking;
            // children after the failing one skip that tick.
            try
            {
                // Returns before any update while the PageView or the DI variable info is missing,
                // as happens when OnLoad found no PageView.
                if (this._pageView == null || this._varInfoDiFunc == null)       //判断所依赖的变量信息是否为空
                {
                    return;
                }
                else
                {
                    this.controlDI1.UpdtateStatus();
                    this.controlDI2.UpdtateStatus();
                    this.controlDI3.UpdtateStatus();
                    this.controlDI4.UpdtateStatus();
                    this.controlDI5.UpdtateStatus();
                    this.controlDI6.UpdtateStatus();
                    this.controlDI8.UpdtateStatus();
                    this.controlDI9.UpdtateStatus();

                    this.controlDO1.UpdtateStatus();
                    this.controlDO2.UpdtateStatus();
                    this.controlDO3.UpdtateStatus();
                }
                               
            }
            catch
            {
            }
        }

        #region INotifyPropertyChanged接口实现
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propertyName)
        {
            // Copying the delegate to a local first keeps the null check and the call on the same
            // handler list, even if a subscriber is removed in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion 结束

        /// <summary>
        /// 强制DI
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            // The warning texts come from application resources; any result other than OK cancels
            // forcing.
            if (System.Windows.Forms.MessageBox.Show(Application.Current.FindResource("DITip").ToString(), Application.Current.FindResource("DITitle").ToString(), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling undoes the check and selects StopForce. StopForceIO is also called
                // directly, so the registers and toggles are reset even if setting StopForce
                // raises no Checked handler.
                ForceDI.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }

            if (this._pageView != null)
            {
                // The mode is written before the DI toggles are enabled.
                _pageView.WriteVal(3345, 1);     //激活IO检查 1:DI测试
            }

            // Only one group is forceable at a time, so enabling DI disables DO.
            EnableForceDI(true);
            EnableForceDO(false);
        }

        /// <summary>
        /// 强制DO
        /// </summary>
        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            // Follows the same flow as ForceDI_Checked, but with the DO texts, mode value 2 and
            // the DO group.
            if (System.Windows.Forms.MessageBox.Show(Application.Current.FindResource("DOTip").ToString(), Application.Current.FindResource("DOTitle").ToString(), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                ForceDO.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }

            if (this._pageView != null)
            {
                _pageView.WriteVal(3345, 2);     //激活IO检查 2:DO测试
            }
         
            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// 结束强制IO
        /// </summary>
        private void StopForceIO()
        {
            // Without a PageView the writes are skipped, but the toggles are still reset and
            // locked.
            if (this._pageView != null)
            {
                _pageView.WriteVal(3345, 0);                                       //激活IO检查 0:退出DIDO测试模式
                // Writes fixed reset values to the DI force address 3346 and the DO force address
                // 3347 that the children received in InitUI.
                _pageView.WriteVal(3346, 511); 
                _pageView.WriteVal(3347, 0); 
            }

            // Toggles are reset before both groups are locked.
            ResetDIToggle();          //恢复DI拨动条状态
            ResetDOToggle();          //恢复DO拨动条状态

            EnableForceDI(false);     //DI拨动条不可操作
            EnableForceDO(false);     //DO拨动条不可操作

        }

        /// <summary>
        /// 不强制
        /// </summary>
        private void StopForce_Checked(object sender, RoutedEventArgs e)
        {
            StopForceIO();
        }

        /// <summary>
        /// 恢复DI拨动条状态
        /// </summary>
        private void ResetDIToggle()
        {
            // Covers the same eight DI children that InitUI configured.
            controlDI1.RestToggle();      
            controlDI2.RestToggle();
            controlDI3.RestToggle();
            controlDI4.RestToggle();
            controlDI5.RestToggle();
            controlDI6.RestToggle();
            controlDI8.RestToggle();
            controlDI9.RestToggle();

        }

        /// <summary>
        /// 恢复DO拨动条状态
        /// </summary>
        private void ResetDOToggle()
        {
            controlDO1.RestToggle();
            controlDO2.RestToggle();
            controlDO3.RestToggle();
        }

        /// <summary>
        /// 设置强制DI是否可操作
        /// </summary>
        private void EnableForceDI(bool bEnable)
        {
            // Sets the force flag on all eight DI children at once. ForceDI_Checked,
            // ForceDO_Checked and StopForceIO call this together with its DO counterpart, so the
            // two groups stay in a known combination.
            controlDI1.IsEnableForce = bEnable;
            controlDI2.IsEnableForce = bEnable;
            controlDI3.IsEnableForce = bEnable;
            controlDI4.IsEnableForce = bEnable;
            controlDI5.IsEnableForce = bEnable;
            controlDI6.IsEnableForce = bEnable;
            controlDI8.IsEnableForce = bEnable;
            controlDI9.IsEnableForce = bEnable;

        }

        /// <summary>
        /// 设置强制DOn是否可操作
        /// </summary>
        private void EnableForceDO(bool bEnable)
        {
            // Does the same as EnableForceDI for the three DO children.
            controlDO1.IsEnableForce = bEnable;
            controlDO2.IsEnableForce = bEnable;
            controlDO3.IsEnableForce = bEnable;
        }
        
    }                       
}
