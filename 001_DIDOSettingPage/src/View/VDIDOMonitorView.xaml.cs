/*
 * Drives a monitor panel of sixteen VDI and sixteen VDO indicator controls declared in the XAML.
 * On load it looks up its PageView ancestor to fetch two variable-info objects. It then gives
 * every indicator a name, an offset, an address, a shared status address and that variable info.
 * Next it registers all those addresses with a DidoManageControl ancestor and starts a 100 ms
 * DispatcherTimer that asks each indicator to refresh itself. Unloading or OnDestroyWindow
 * reverses this by removing the addresses and stopping the timer. Button and checkbox handlers
 * write 0 or 1 values through the PageView and turn the force option on or off for the sixteen VDI
 * indicators, after a warning prompt when turning it on.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using InoFunctionDiagramControl.Utility;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// VDIDOMonitorView.xaml logic exchange
    /// </summary>
    public partial class VDIDOMonitorView : UserControlDisposeBase, INotifyPropertyChanged
    {
        //VDOStatus, VDIStatus
        //定义变量标识
        //DI
        int DIStatusAddr = 12544;
        /// <summary>
        /// DOStatusAddr and DIStatusAddr above are the status addresses shared by a whole group:
        /// InitUI passes the matching one twice to every SetMsg of that group, and BindVar and
        /// UnBindVar register and remove both alongside the per-indicator addresses.
        /// </summary>
        int DOStatusAddr = 5920;
        /// <summary>
        /// Variable info for the VDI group, fetched from the PageView on load; it stays null when
        /// no PageView ancestor exists, and InitUI then hands null to every VDI SetMsg.
        /// </summary>
        private VariableInfo_Iner _varInfoDiFunc;
        /// <summary>
        /// Same as _varInfoDiFunc, for the VDO group.
        /// </summary>
        private VariableInfo_Iner _varInfoDoFunc;
        /// <summary>
        /// Refresh timer; non-null only between Start and Stop, which is how Stop tells whether
        /// there is a timer to halt.
        /// </summary>
        private DispatcherTimer _timer = null;
        /// <summary>
        /// PageView ancestor found on load; while it is null the timer tick updates nothing and
        /// every WriteVal below is skipped.
        /// </summary>
        private PageView _pageView;

        #region INotifyPropertyChanged
        /// <summary>
        /// 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(String propertyName)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot turn the invocation into a null dereference.
            PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        public VDIDOMonitorView()
        {
            // DataContext and the ancestor lookups wait for Loaded, because FindVisualParent can
            // only walk up parents once the control sits in the visual tree.
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoad);
            // Every unload removes the bindings and the timer; since the next Loaded runs InitUI
            // and Start again, the panel can be detached and reattached.
            this.Unloaded += (sender, args) => Stop();
        }

        /// <summary>
        /// Order matters here: the variable-info lookups must come before InitUI, which passes them
        /// into every SetMsg, and InitUI must come before Start so the indicators are configured
        /// before the first tick asks them to update.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Setting it to itself lets XAML bindings resolve against this control's own
            // properties, whose changes are announced through OnPropertyChanged.
            this.DataContext = this; // for exchange of data
            _pageView = Helper.FindVisualParent<PageView>(this);
            if (_pageView != null)
            {
                _varInfoDiFunc = _pageView.GetVariableInfo(5888.ToString()); //DigitalInput1;
                _varInfoDoFunc = _pageView.GetVariableInfo(5921.ToString()); //DigitalOutput1;
            }
            InitUI();
            Start();
        }

        /// <summary>
        /// 画面のロード時にデータバインド
        /// </summary>
        private void BindVar()
        {
            // Registers with the nearest DidoManageControl ancestor, a different ancestor type
            // from the PageView used elsewhere; if none is found, nothing is registered and no
            // error is raised. The list holds 34 addresses: the two status addresses, the VDI
            // addresses 5888 to 5918 in steps of 2, and the VDO addresses 5921 to 5951 in steps of
            // 2.
            DidoManageControl pageView = Helper.FindVisualParent<DidoManageControl>(this);
            if (pageView != null)
            {
                pageView.AddBindVar(DIStatusAddr.ToString());
                pageView.AddBindVar(DOStatusAddr.ToString());
                pageView.AddBindVar(5888.ToString());
                pageView.AddBindVar(5890.ToString());
                pageView.AddBindVar(5892.ToString());
                pageView.AddBindVar(5894.ToString());
                pageView.AddBindVar(5896.ToString());
                pageView.AddBindVar(5898.ToString());
                pageView.AddBindVar(5900.ToString());
                pageView.AddBindVar(5902.ToString());
                pageView.AddBindVar(5904.ToString());
                pageView.AddBindVar(5906.ToString());
                pageView.AddBindVar(5908.ToString());
                pageView.AddBindVar(5910.ToString());
                pageView.AddBindVar(5912.ToString());
                pageView.AddBindVar(5914.ToString());
                pageView.AddBindVar(5916.ToString());
                pageView.AddBindVar(5918.ToString());
                pageView.AddBindVar(5921.ToString());
                pageView.AddBindVar(5923.ToString());
                pageView.AddBindVar(5925.ToString());
                pageView.AddBindVar(5927.ToString());
                pageView.AddBindVar(5929.ToString());
                pageView.AddBindVar(5931.ToString());
                pageView.AddBindVar(5933.ToString());
                pageView.AddBindVar(5935.ToString());
                pageView.AddBindVar(5937.ToString());
                pageView.AddBindVar(5939.ToString());
                pageView.AddBindVar(5941.ToString());
                pageView.AddBindVar(5943.ToString());
                pageView.AddBindVar(5945.ToString());
                pageView.AddBindVar(5947.ToString());
                pageView.AddBindVar(5949.ToString());
                pageView.AddBindVar(5951.ToString());
            }
        }
        private void UnBindVar()
        {
            // Must remove exactly the addresses BindVar adds; adding or moving an indicator means
            // editing BindVar, UnBindVar and InitUI together.
            DidoManageControl pageView = Helper.FindVisualParent<DidoManageControl>(this);
            if (pageView != null)
            {
                pageView.RemoveVar(DIStatusAddr.ToString());
                pageView.RemoveVar(DOStatusAddr.ToString());
                pageView.RemoveVar(5888.ToString());
                pageView.RemoveVar(5890.ToString());
                pageView.RemoveVar(5892.ToString());
                pageView.RemoveVar(5894.ToString());
                pageView.RemoveVar(5896.ToString());
                pageView.RemoveVar(5898.ToString());
                pageView.RemoveVar(5900.ToString());
                pageView.RemoveVar(5902.ToString());
                pageView.RemoveVar(5904.ToString());
                pageView.RemoveVar(5906.ToString());
                pageView.RemoveVar(5908.ToString());
                pageView.RemoveVar(5910.ToString());
                pageView.RemoveVar(5912.ToString());
                pageView.RemoveVar(5914.ToString());
                pageView.RemoveVar(5916.ToString());
                pageView.RemoveVar(5918.ToString());
                pageView.RemoveVar(5921.ToString());
                pageView.RemoveVar(5923.ToString());
                pageView.RemoveVar(5925.ToString());
                pageView.RemoveVar(5927.ToString());
                pageView.RemoveVar(5929.ToString());
                pageView.RemoveVar(5931.ToString());
                pageView.RemoveVar(5933.ToString());
                pageView.RemoveVar(5935.ToString());
                pageView.RemoveVar(5937.ToString());
                pageView.RemoveVar(5939.ToString());
                pageView.RemoveVar(5941.ToString());
                pageView.RemoveVar(5943.ToString());
                pageView.RemoveVar(5945.ToString());
                pageView.RemoveVar(5947.ToString());
                pageView.RemoveVar(5949.ToString());
                pageView.RemoveVar(5951.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void OnDestroyWindow()
        {
            // Shares teardown with the Unloaded handler, so Stop may run twice; the timer null
            // check in Stop lets the second call skip the timer part.
            Stop();
        }

        /// <summary>
        /// Configures each indicator once per load: name, offset, address pair and variable info
        /// for both groups, plus a hidden force option for VDO. It runs before Start binds the same
        /// addresses.
        /// </summary>
        private void InitUI()
        {
            //DI
            controlVDI1.SetName("VDI1");
            controlVDI2.SetName("VDI2");
            controlVDI3.SetName("VDI3");
            controlVDI4.SetName("VDI4");
            controlVDI5.SetName("VDI5");
            controlVDI6.SetName("VDI6");
            controlVDI7.SetName("VDI7");
            controlVDI8.SetName("VDI8");
            controlVDI9.SetName("VDI9");
            controlVDI10.SetName("VDI10");
            controlVDI11.SetName("VDI11");
            controlVDI12.SetName("VDI12");
            controlVDI13.SetName("VDI13");
            controlVDI14.SetName("VDI14");
            controlVDI15.SetName("VDI15");
            controlVDI16.SetName("VDI16");
            // Offsets run 0 to 15 in indicator order. Every VDI indicator receives the same status
            // address and the same variable info, so the offset and the first SetMsg argument are
            // the only per-indicator differences.
            controlVDI1.Offset = 0;
            controlVDI2.Offset = 1;
            controlVDI3.Offset = 2;
            controlVDI4.Offset = 3;
            controlVDI5.Offset = 4;
            controlVDI6.Offset = 5;
            controlVDI7.Offset = 6;
            controlVDI8.Offset = 7;
            controlVDI9.Offset = 8;
            controlVDI10.Offset = 9;
            controlVDI11.Offset = 10;
            controlVDI12.Offset = 11;
            controlVDI13.Offset = 12;
            controlVDI14.Offset = 13;
            controlVDI15.Offset = 14;
            controlVDI16.Offset = 15;
            // The first argument is 5888 plus 2 per indicator index: VDI1 gets 5888, VDI2 gets
            // 5890, and VDI16 gets 5888 + 2 × 15 = 5918. These must match the VDI addresses in
            // BindVar.
            controlVDI1.SetMsg(5888, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI1
            controlVDI2.SetMsg(5890, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI2
            controlVDI3.SetMsg(5892, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI3
            controlVDI4.SetMsg(5894, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI4
            controlVDI5.SetMsg(5896, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI5
            controlVDI6.SetMsg(5898, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI6
            controlVDI7.SetMsg(5900, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI7
            controlVDI8.SetMsg(5902, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI8
            controlVDI9.SetMsg(5904, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI9
            controlVDI10.SetMsg(5906, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI10
            controlVDI11.SetMsg(5908, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI11
            controlVDI12.SetMsg(5910, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI12
            controlVDI13.SetMsg(5912, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI13
            controlVDI14.SetMsg(5914, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI14
            controlVDI15.SetMsg(5916, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI15
            controlVDI16.SetMsg(5918, DIStatusAddr, DIStatusAddr, _varInfoDiFunc); // VDI16
            // IsLowValid is cleared on all VDI indicators here and on all VDO indicators further
            // down.
            controlVDI1.IsLowValid = false;
            controlVDI2.IsLowValid = false;
            controlVDI3.IsLowValid = false;
            controlVDI4.IsLowValid = false;
            controlVDI5.IsLowValid = false;
            controlVDI6.IsLowValid = false;
            controlVDI7.IsLowValid = false;
            controlVDI8.IsLowValid = false;
            controlVDI9.IsLowValid = false;
            controlVDI10.IsLowValid = false;
            controlVDI11.IsLowValid = false;
            controlVDI12.IsLowValid = false;
            controlVDI13.IsLowValid = false;
            controlVDI14.IsLowValid = false;
            controlVDI15.IsLowValid = false;
            controlVDI16.IsLowValid = false;

            //DO
            controlVDO1.SetName("VDO1", "");
            // VDO indicators use the two-argument SetName, each with an empty second string.
            controlVDO2.SetName("VDO2", "");
            controlVDO3.SetName("VDO3", "");
            controlVDO4.SetName("VDO4", "");
            controlVDO5.SetName("VDO5", "");
            controlVDO6.SetName("VDO6", "");
            controlVDO7.SetName("VDO7", "");
            controlVDO8.SetName("VDO8", "");
            controlVDO9.SetName("VDO9", "");
            controlVDO10.SetName("VDO10", "");
            controlVDO11.SetName("VDO11", "");
            controlVDO12.SetName("VDO12", "");
            controlVDO13.SetName("VDO13", "");
            controlVDO14.SetName("VDO14", "");
            controlVDO15.SetName("VDO15", "");
            controlVDO16.SetName("VDO16", "");
            // Offsets 0 to 15 again, counted independently of the VDI group.
            controlVDO1.Offset = 0;
            controlVDO2.Offset = 1;
            controlVDO3.Offset = 2;
            controlVDO4.Offset = 3;
            controlVDO5.Offset = 4;
            controlVDO6.Offset = 5;
            controlVDO7.Offset = 6;
            controlVDO8.Offset = 7;
            controlVDO9.Offset = 8;
            controlVDO10.Offset = 9;
            controlVDO11.Offset = 10;
            controlVDO12.Offset = 11;
            controlVDO13.Offset = 12;
            controlVDO14.Offset = 13;
            controlVDO15.Offset = 14;
            controlVDO16.Offset = 15;
            //非表示に
            controlVDO1.IsShowForce = false;
            controlVDO2.IsShowForce = false;
            controlVDO3.IsShowForce = false;
            controlVDO4.IsShowForce = false;
            controlVDO5.IsShowForce = false;
            controlVDO6.IsShowForce = false;
            controlVDO7.IsShowForce = false;
            controlVDO8.IsShowForce = false;
            controlVDO9.IsShowForce = false;
            controlVDO10.IsShowForce = false;
            controlVDO11.IsShowForce = false;
            controlVDO12.IsShowForce = false;
            controlVDO13.IsShowForce = false;
            controlVDO14.IsShowForce = false;
            controlVDO15.IsShowForce = false;
            controlVDO16.IsShowForce = false;
            controlVDO1.IsLowValid = false;
            controlVDO2.IsLowValid = false;
            controlVDO3.IsLowValid = false;
            controlVDO4.IsLowValid = false;
            controlVDO5.IsLowValid = false;
            controlVDO6.IsLowValid = false;
            controlVDO7.IsLowValid = false;
            controlVDO8.IsLowValid = false;
            controlVDO9.IsLowValid = false;
            controlVDO10.IsLowValid = false;
            controlVDO11.IsLowValid = false;
            controlVDO12.IsLowValid = false;
            controlVDO13.IsLowValid = false;
            controlVDO14.IsLowValid = false;
            controlVDO15.IsLowValid = false;
            controlVDO16.IsLowValid = false;
            // VDO addresses start at 5921 and step by 2, so VDO16 gets 5921 + 2 × 15 = 5951,
            // matching the last VDO entry in BindVar. Every VDO indicator shares DOStatusAddr and
            // _varInfoDoFunc, which is null when no PageView was found.
            controlVDO1.SetMsg(5921, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO1
            controlVDO2.SetMsg(5923, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO2
            controlVDO3.SetMsg(5925, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO3
            controlVDO4.SetMsg(5927, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO4
            controlVDO5.SetMsg(5929, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO5
            controlVDO6.SetMsg(5931, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO6
            controlVDO7.SetMsg(5933, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO7
            controlVDO8.SetMsg(5935, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO8
            controlVDO9.SetMsg(5937, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO9
            controlVDO10.SetMsg(5939, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO10
            controlVDO11.SetMsg(5941, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO11
            controlVDO12.SetMsg(5943, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO12
            controlVDO13.SetMsg(5945, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO13
            controlVDO14.SetMsg(5947, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO14
            controlVDO15.SetMsg(5949, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO15
            controlVDO16.SetMsg(5951, DOStatusAddr, DOStatusAddr, _varInfoDoFunc); // VDO16
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // データバインド
            BindVar();
            // Addresses are bound before the timer is created, so the first refresh already has
            // them registered; each Start makes a fresh timer, which Stop releases on unload.
            _timer = new DispatcherTimer();
            _timer.Tick += new System.EventHandler(OnTimerTick);
            // DispatcherTimer ticks run on the UI thread, so OnTimerTick can touch the indicator
            // controls directly; 100 ms gives about ten refreshes per second.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 100); // 100ms
            _timer.Start();
            // Always returns true; no path here reports failure.
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Stop()
        {
            //データバインド解除
            UnBindVar();
            // Unbinding runs even if the timer was never started; the null check guards only the
            // timer part.
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                // Refreshes are skipped until a PageView ancestor has been found, even though the
                // timer keeps ticking.
                if (_pageView != null)
                {
                    // All 32 indicators update in a fixed order, VDI first and then VDO. One try
                    // block wraps them all, so an exception from any indicator skips the remaining
                    // ones for this tick, and the empty catch drops it so ticking continues.
                    controlVDI1.UpdtateStatus();
                    controlVDI2.UpdtateStatus();
                    controlVDI3.UpdtateStatus();
                    controlVDI4.UpdtateStatus();
                    controlVDI5.UpdtateStatus();
                    controlVDI6.UpdtateStatus();
                    controlVDI7.UpdtateStatus();
                    controlVDI8.UpdtateStatus();
                    controlVDI9.UpdtateStatus();
                    controlVDI10.UpdtateStatus();
                    controlVDI11.UpdtateStatus();
                    controlVDI12.UpdtateStatus();
                    controlVDI13.UpdtateStatus();
                    controlVDI14.UpdtateStatus();
                    controlVDI15.UpdtateStatus();
                    controlVDI16.UpdtateStatus();

                    controlVDO1.UpdtateStatus();
                    controlVDO2.UpdtateStatus();
                    controlVDO3.UpdtateStatus();
                    controlVDO4.UpdtateStatus();
                    controlVDO5.UpdtateStatus();
                    controlVDO6.UpdtateStatus();
                    controlVDO7.UpdtateStatus();
                    controlVDO8.UpdtateStatus();
                    controlVDO9.UpdtateStatus();
                    controlVDO10.UpdtateStatus();
                    controlVDO11.UpdtateStatus();
                    controlVDO12.UpdtateStatus();
                    controlVDO13.UpdtateStatus();
                    controlVDO14.UpdtateStatus();
                    controlVDO15.UpdtateStatus();
                    controlVDO16.UpdtateStatus();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForceVDI_Checked(object sender, RoutedEventArgs e)
        {
            // Confirm
            System.Windows.Forms.DialogResult rlt = System.Windows.Forms.MessageBox.Show(
                    (string)Application.Current.FindResource("VDITip"),
                    (string)Application.Current.FindResource("VDITitle"),
                   System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
            // Any result other than OK, such as Cancel or closing the box, sets the toggles back
            // to the non-forcing state and leaves forcing disabled.
            if (rlt != System.Windows.Forms.DialogResult.OK)
            {
                ForceVDI.IsChecked = false;
                StopForceVDI.IsChecked = true;
                return;
            }
            // 強制できる場合
            EnableForceVDI(true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bEnable"></param>
        private void EnableForceVDI( bool bEnable )
        {
            // VDI
            controlVDI1.IsEnableForce = bEnable;
            // Only the VDI indicators get IsEnableForce; the VDO indicators have their force
            // option hidden in InitUI and are not touched here.
            controlVDI2.IsEnableForce = bEnable;
            controlVDI3.IsEnableForce = bEnable;
            controlVDI4.IsEnableForce = bEnable;
            controlVDI5.IsEnableForce = bEnable;
            controlVDI6.IsEnableForce = bEnable;
            controlVDI7.IsEnableForce = bEnable;
            controlVDI8.IsEnableForce = bEnable;
            controlVDI9.IsEnableForce = bEnable;
            controlVDI10.IsEnableForce = bEnable;
            controlVDI11.IsEnableForce = bEnable;
            controlVDI12.IsEnableForce = bEnable;
            controlVDI13.IsEnableForce = bEnable;
            controlVDI14.IsEnableForce = bEnable;
            controlVDI15.IsEnableForce = bEnable;
            controlVDI16.IsEnableForce = bEnable;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopForceVDI_Checked(object sender, RoutedEventArgs e)
        {
            DoStopForceVDI();
        }

        /// <summary>
        /// Called from StopForceVDI_Checked; it writes zero through the PageView first and then
        /// disables forcing on all VDI indicators.
        /// </summary>
        private void DoStopForceVDI()
        {
            // The zero write to 12544, the same number as DIStatusAddr, is skipped without a
            // PageView, but the VDI indicators are still made non-forceable.
            if (_pageView != null)
            {
                _pageView.WriteVal(12544, 0.0);
            }
            // VDIの強制指令動作を禁止
            EnableForceVDI(false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxVDISwitch_Checked(object sender, RoutedEventArgs e)
        {
            // The (bool) cast on the nullable IsChecked throws InvalidOperationException if the
            // box is ever in the indeterminate state; otherwise checked gives 1 and unchecked
            // gives 0, so the handler serves both states.
            int iValue = (bool)checkBoxVDISwitch.IsChecked ? 1 : 0;
            if (_pageView != null)
            {
                // The visibility of the two force buttons changes only when a PageView is present,
                // so without one they keep their current visibility.
                _pageView.WriteVal(3081, iValue);
                if (checkBoxVDISwitch.IsChecked == true)
                {
                    this.ForceVDI.Visibility = Visibility.Visible;
                    this.StopForceVDI.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden keeps the buttons' layout space, unlike Collapsed, so the panel does
                    // not shift when the switch is turned off.
                    this.ForceVDI.Visibility = Visibility.Hidden;
                    this.StopForceVDI.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxVDOSwitch_Checked(object sender, RoutedEventArgs e)
        {
            // Same 1/0 mapping and nullable-cast rule as the VDI switch, written to 3083; the VDO
            // switch changes no button visibility.
            int iValue = (bool)checkBoxVDOSwitch.IsChecked ? 1 : 0;
            if (_pageView != null)
            {
                _pageView.WriteVal(3083, iValue);
            }
        }
    }
}
