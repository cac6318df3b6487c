/*
 * Shows live digital input and output states and two counters of a drive, refreshed on a 500 ms
 * timer, and lets the user force either the inputs or the outputs. On Loaded it finds the parent
 * PageView, fetches variable info for addresses 770 and 1024, and sets up each DI and DO control
 * with its label, offset and register addresses. It then registers every polled address with the
 * parent DidoManageControl and starts the timer. Each tick reads the control mode and both
 * counters through the PageView and asks every DI and DO control to refresh. Unloaded and
 * OnDestroyWindow unregister the addresses and stop the timer, and OnDestroyWindow first writes 0
 * to the force mode register.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using InoFunctionDiagramControl.View;
using System.ComponentModel;
using DIDOSettingPage.UserControl;
using System.Windows.Controls;
using InoFunctionDiagramControl.Utility;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DIDOMonitorFor620FView.xaml 的交互逻辑
    /// </summary>
    public partial class DIDOMonitorFor620FView : UserControlDisposeBase, INotifyPropertyChanged
    {     

        /// <summary>
        /// Register addresses of the DI and DO status words, the two counters and two analog
        /// values. All of them are registered in BindVar as decimal text, but the tick reads back
        /// only the counters.
        /// </summary>
        private int DIStatusAddr = 2819;
        private int DOStatusAddr = 2821;
        private int SpeedCalcCountAddr = 2829;
        private int AbsolutePosCalcCountAddr = 2823;
        private int SpeedAnalogAddr = 848;
        private int TorqueAnalogAddr = 849;

        /// <summary>
        /// Read on every tick by UpdateControlModeUi, where the value selects the localized mode
        /// name.
        /// </summary>
        private readonly int ControlModeAddr = 2909;

        /// <summary>
        /// Force mode register: the handlers write 1 for input forcing, 2 for output forcing and 0
        /// to turn forcing off. The DI and DO force registers below are handed to the controls in
        /// SetMsg and reset by StopForceIO.
        /// </summary>
        private readonly int ForceModeAddr = 3345;
        private readonly int ForceDIAddr = 3346;
        private readonly int ForceDOAddr = 3347;

        // 公共
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDiFunc;
        /// <summary>
        /// Variable info for addresses 770 and 1024, fetched in OnLoad. Both stay null when no
        /// PageView parent is found, and then every tick skips the DI and DO refresh.
        /// </summary>
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDoFunc;

        /// <summary>
        /// Each Start creates a new timer and Stop sets this back to null.
        /// </summary>
        private DispatcherTimer _timer;
        private PageView _pageView;
        /// <summary>
        /// Last mode value read from ControlModeAddr; only the switch in UpdateControlModeUi uses
        /// it.
        /// </summary>
        private int _curentMode = 0;

        int _iSpeedCountCalc = 0;
        int _iAbsolutePosCalcCount = 0;

        /// <summary>
        /// Setup waits for Loaded because the PageView and DidoManageControl parents are looked up
        /// through the visual tree, which exists only once the control is loaded.
        /// </summary>
        public DIDOMonitorFor620FView()
        {
            InitializeComponent();

            this.Loaded += OnLoad;
            // Unloading stops polling and unbinds. A later reload runs OnLoad again, which repeats
            // InitUI and Start.
            this.Unloaded += (sender, args) => { Stop(); };
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Lets the XAML bindings to ControlMode and the counter properties resolve against
            // this control.
            DataContext = this;
            _pageView = Helper.FindVisualParent<PageView>(this);

            // Without a PageView both var infos stay null. InitUI still runs and passes the nulls
            // on, and the ticks do nothing.
            if (null != _pageView)
            {
                // Keys are decimal text, so 770.ToString() gives "770", the same key that BindVar
                // registers.
                _varInfoDiFunc = _pageView.GetVariableInfo(770.ToString());
                _varInfoDoFunc = _pageView.GetVariableInfo(1024.ToString());
            }

            // InitUI must run after the var infos are fetched because SetMsg receives them. Start
            // comes last so the first tick finds configured controls.
            InitUI();
            Start();

        }

        /// <summary>
        /// 绑定变量
        /// </summary>
        void BindVar()
        {
            // Registers each address this view polls with the enclosing DidoManageControl, keyed
            // by its decimal text. UnBindVar removes the keys by the same strings. If there is no
            // such parent, nothing is registered.
            DidoManageControl didoManage = Helper.FindVisualParent<DidoManageControl>(this);
            if (null != didoManage)
            {
                didoManage.AddBindVar(ControlModeAddr.ToString());
                didoManage.AddBindVar(DIStatusAddr.ToString());//DI1~DI16
                didoManage.AddBindVar(DOStatusAddr.ToString());
                didoManage.AddBindVar(SpeedCalcCountAddr.ToString());
                didoManage.AddBindVar(AbsolutePosCalcCountAddr.ToString());
                didoManage.AddBindVar(SpeedAnalogAddr.ToString());
                didoManage.AddBindVar(TorqueAnalogAddr.ToString());

                //DI
                didoManage.AddBindVar(770.ToString());
                // The DI addresses step by 2 from 770 to 780, then jump to 784 and 786. 782 is not
                // bound and no control here uses it.
                didoManage.AddBindVar(772.ToString());
                didoManage.AddBindVar(774.ToString());
                didoManage.AddBindVar(776.ToString());
                didoManage.AddBindVar(778.ToString());
                didoManage.AddBindVar(780.ToString());
                didoManage.AddBindVar(784.ToString());
                didoManage.AddBindVar(786.ToString());

                //DO
                didoManage.AddBindVar(1024.ToString());
                // The DO addresses step by 2 from 1024.
                didoManage.AddBindVar(1026.ToString());
                didoManage.AddBindVar(1028.ToString());
                didoManage.AddBindVar(1030.ToString());
            }
        }

        void UnBindVar()
        {
            // Removes the keys that BindVar added; Stop calls this on every unload.
            DidoManageControl didoManage = Helper.FindVisualParent<DidoManageControl>(this);
            if (null != didoManage)
            {
                didoManage.RemoveVar(ControlModeAddr.ToString());
                didoManage.RemoveVar(DIStatusAddr.ToString());//DI1~DI16
                didoManage.RemoveVar(DOStatusAddr.ToString());
                didoManage.RemoveVar(SpeedCalcCountAddr.ToString());
                didoManage.RemoveVar(AbsolutePosCalcCountAddr.ToString());
                didoManage.RemoveVar(SpeedAnalogAddr.ToString());
                didoManage.RemoveVar(TorqueAnalogAddr.ToString());

                //DI
                didoManage.RemoveVar(770.ToString());
                didoManage.RemoveVar(772.ToString());
                didoManage.RemoveVar(774.ToString());
                didoManage.RemoveVar(776.ToString());
                didoManage.RemoveVar(778.ToString());
                didoManage.RemoveVar(780.ToString());
                didoManage.RemoveVar(784.ToString());
                didoManage.RemoveVar(786.ToString());

                //DO
                didoManage.RemoveVar(1024.ToString());
                didoManage.RemoveVar(1026.ToString());
                didoManage.RemoveVar(1028.ToString());
                didoManage.RemoveVar(1030.ToString());
                didoManage.RemoveVar(1032.ToString());                
            }
        }

        /// <summary>
        /// Turns forcing off before stopping, so a closing window does not leave the force mode
        /// register set.
        /// </summary>
        public override void OnDestroyWindow()
        {
            if (null != _pageView)
            {
                _pageView.WriteVal(ForceModeAddr, 0);
            }
            Stop();
        }

        void InitUI()
        {
            this.controlDI1.SetName("DI1 9");//DI1 9
            this.controlDI2.SetName("DI2 10"); //DI2 10
            this.controlDI3.SetName("DI3 34");//DI3 34
            this.controlDI4.SetName("DI4 8"); //DI4 8
            this.controlDI5.SetName("DI5 33");//DI5 33
            this.controlDI6.SetName("DI6 32");//DI6 32
            this.controlDI8.SetName("DI8 30");//DI8 30
            this.controlDI9.SetName("DI9 12");//DI9 12
            // Each DI control gets its own variable address plus the shared DI status word, the
            // shared DI force register and the shared DI variable info.
            this.controlDI1.SetMsg(770, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI2.SetMsg(772, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI3.SetMsg(774, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI4.SetMsg(776, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI5.SetMsg(778, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI6.SetMsg(780, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI8.SetMsg(784, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            this.controlDI9.SetMsg(786, DIStatusAddr, ForceDIAddr, _varInfoDiFunc);
            // Offset tells apart controls that share one status word. It equals the DI number
            // minus one, so DI8 gets 7 and DI9 gets 8, and offset 6 goes to no control here.
            this.controlDI1.Offset = 0;
            this.controlDI2.Offset = 1;
            this.controlDI3.Offset = 2;
            this.controlDI4.Offset = 3;
            this.controlDI5.Offset = 4;
            this.controlDI6.Offset = 5;
            this.controlDI8.Offset = 7;
            this.controlDI9.Offset = 8;
            // Every DI here gets the same IsLowValid setting, and the DO controls below do too.
            this.controlDI1.IsLowValid = true;
            this.controlDI2.IsLowValid = true;
            this.controlDI3.IsLowValid = true;
            this.controlDI4.IsLowValid = true;
            this.controlDI5.IsLowValid = true;
            this.controlDI6.IsLowValid = true;
            this.controlDI8.IsLowValid = true;
            this.controlDI9.IsLowValid = true;

            // Each DO control takes two labels, one for its + side and one for its - side.
            this.controlDO1.SetName("7 DO1+", "6 DO1-");//7 DO1+  6 DO1-
            this.controlDO2.SetName("5 DO2+", "4 DO2-");//5 DO2+ 4 DO2-
            this.controlDO3.SetName("3 DO3+", "2 DO3-");//3 DO3+ 2 DO3-
            this.controlDO1.Offset = 0;
            this.controlDO2.Offset = 1;
            this.controlDO3.Offset = 2;
            this.controlDO1.IsLowValid = true;
            this.controlDO2.IsLowValid = true;
            this.controlDO3.IsLowValid = true;
            // The DO controls use the DO status word and the DO force register, with offsets 0 to
            // 2.
            this.controlDO1.SetMsg(1024, DOStatusAddr, ForceDOAddr, _varInfoDoFunc);
            this.controlDO2.SetMsg(1026, DOStatusAddr, ForceDOAddr, _varInfoDoFunc);
            this.controlDO3.SetMsg(1028, DOStatusAddr, ForceDOAddr, _varInfoDoFunc);

        }

        /// <summary>
        /// Maps the values 1, 2 and 4 to localized names through application resources. Any other
        /// value leaves ControlMode as it was, so the label keeps the last recognized mode. A
        /// missing resource key throws, and the tick's catch absorbs it.
        /// </summary>
        void UpdateControlModeUi()
        {
            if (null != _pageView)
            {
                _curentMode = (int)_pageView.GetVarVal(ControlModeAddr);

                switch (_curentMode)
                {
                    case 1: ControlMode = (string)Application.Current.FindResource("TorqueMode"); break;
                    case 2: ControlMode = (string)Application.Current.FindResource("SpeedMode"); break;
                    case 4: ControlMode = (string)Application.Current.FindResource("PositionMode"); break;
                }                
            }
        }

        public int SpeedCountCalc
        {
            get
            {
                return _iSpeedCountCalc;
            }
            set
            {
                _iSpeedCountCalc = value;
                OnPropertyChanged("SpeedCountCalc");
            }
        }

        public int AbsolutePosCalcCount
        {
            get
            {
                return _iAbsolutePosCalcCount;
            }
            set
            {
                _iAbsolutePosCalcCount = value;
                OnPropertyChanged("AbsolutePosCalcCount");
            }
        }

        /// <summary>
        /// Every set raises PropertyChanged, even when the value is unchanged, so the bound label
        /// is notified on each tick that matches a mode.
        /// </summary>
        private string _controlMode;
        public string ControlMode
        {
            get
            {
                return _controlMode;
            }
            set
            {
                _controlMode = value;
                OnPropertyChanged("ControlMode");
            }
        }

        /// <summary>
        /// Binds the addresses before the timer starts, so the first tick already has registered
        /// variables. DispatcherTimer ticks run on the UI thread, which lets OnTimerTick touch
        /// controls directly. The method always returns true.
        /// </summary>
        public bool Start()
        {
            // Bind Var
            BindVar();

            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerTick;
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();
            return true;
        }

        /// <summary>
        /// Unbinds, then stops and drops the timer. A second call only repeats UnBindVar, because
        /// the timer is already null.
        /// </summary>
        public void Stop()
        {
            UnBindVar();
            if (null != _timer)
            {
                _timer.Stop();
                _timer = null;
            }
        }

        /// <summary>
        /// The steps run in order: mode, speed count, the DI and DO controls, then absolute
        /// position count. The empty catch swallows any exception, so a failure in an early step
        /// skips the rest of that tick and the next tick tries again 500 ms later.
        /// </summary>
        void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (null != _pageView)
                {
                    UpdateControlModeUi();

                    // Each counter is read by its string key and shown as raw double text.
                    double SpeedCountValue = _pageView.GetVariableValue(SpeedCalcCountAddr.ToString());
                    SpeedCalc.Text = SpeedCountValue.ToString();

                    // DI
                    if (null != _varInfoDiFunc)
                    {
                        controlDI1.UpdtateStatus();
                        controlDI2.UpdtateStatus();
                        controlDI3.UpdtateStatus();
                        controlDI4.UpdtateStatus();
                        controlDI5.UpdtateStatus();
                        controlDI6.UpdtateStatus();
                        controlDI8.UpdtateStatus();
                        controlDI9.UpdtateStatus();

                        // DO
                        controlDO1.UpdtateStatus();
                        controlDO2.UpdtateStatus();
                        controlDO3.UpdtateStatus();
                    }

                    double AbsolutePosCalcCountValue = _pageView.GetVariableValue(AbsolutePosCalcCountAddr.ToString());
                    FrequencyDivisionCalc.Text = AbsolutePosCalcCountValue.ToString();
                }
            }
            catch
            { }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property if anyone is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
       

        /// <summary>
        /// Asks for confirmation in a modal Windows Forms box. Anything but OK rolls the choice
        /// back: ForceDI is unchecked, StopForce is checked, and StopForceIO clears the registers.
        /// On OK it writes 1 to the force mode register and lets only the DI controls force, so
        /// only one group can force at a time.
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            string strTip = (string)Application.Current.FindResource("DITip");
            string strTitle = (string)Application.Current.FindResource("DITitle");
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(strTip, strTitle, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDI.IsChecked = false;
                this.StopForce.IsChecked = true;
                StopForceIO();
                return;
            }

            if (null != _pageView)
            {
                _pageView.WriteVal(ForceModeAddr, 1);// 启用强制模式--输入强制
            }

            EnableForceDI(true);
            EnableForceDO(false);
        }

        /// <summary>
        /// Mirrors ForceDI_Checked with the DO resources: on OK it writes 2 and enables forcing
        /// only on the DO controls.
        /// </summary>
        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            string strTip = (string)Application.Current.FindResource("DOTip");
            string strTitle = (string)Application.Current.FindResource("DOTitle");
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(strTip, strTitle, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDO.IsChecked = false;
                this.StopForce.IsChecked = true;
                StopForceIO();
                return;
            }

            if (null != _pageView)
            {
                _pageView.WriteVal(ForceModeAddr, 2);// 启用强制模式--输出强制
            }

            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// Writes three registers: force mode 0, the DI force register 511 (0x1FF, the low nine
        /// bits set) and the DO force register 0. It then resets every toggle and disables forcing
        /// on both groups. The UI reset runs even when there is no PageView.
        /// </summary>
        private void StopForceIO()
        {
            if (null != _pageView)
            {
                _pageView.WriteVal(ForceModeAddr, 0);// 禁用强制模式
                _pageView.WriteVal(ForceDIAddr, 511);// 信号强制使能寄存器
                _pageView.WriteVal(ForceDOAddr, 0);// 信号强制输出寄存器
            }

            ResetDIToggle();
            ResetDOToggle();
            EnableForceDI(false);
            EnableForceDO(false);
        }

        private void StopForce_Checked(object sender, RoutedEventArgs e)
        {
            StopForceIO();
        }

        void ResetDIToggle()
        {
            // Calls RestToggle on each of the eight DI controls.
            controlDI1.RestToggle();
            controlDI2.RestToggle();
            controlDI3.RestToggle();
            controlDI4.RestToggle();
            controlDI5.RestToggle();
            controlDI6.RestToggle();
            controlDI8.RestToggle();
            controlDI9.RestToggle();
        }

        void ResetDOToggle()
        {
            controlDO1.RestToggle();
            controlDO2.RestToggle();
            controlDO3.RestToggle();
        }

        void EnableForceDI(bool bEnable)
        {
            // Sets IsEnableForce on every DI control together; the force handlers and StopForceIO
            // call this.
            controlDI1.IsEnableForce = bEnable;
            controlDI2.IsEnableForce = bEnable;
            controlDI3.IsEnableForce = bEnable;
            controlDI4.IsEnableForce = bEnable;
            controlDI5.IsEnableForce = bEnable;
            controlDI6.IsEnableForce = bEnable;
            controlDI8.IsEnableForce = bEnable;
            controlDI9.IsEnableForce = bEnable;
        }


        void EnableForceDO(bool bEnable)
        {
            // Sets IsEnableForce on the three DO controls together.
            controlDO1.IsEnableForce = bEnable;
            controlDO2.IsEnableForce = bEnable;
            controlDO3.IsEnableForce = bEnable;
        }
	}
}
