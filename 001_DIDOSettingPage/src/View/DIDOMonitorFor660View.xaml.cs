/*
 * Live monitor for the device's digital inputs and outputs, speed count, divided-pulse count and
 * control mode, with a mode that forces inputs or outputs. On Loaded it finds the enclosing
 * PageView, fetches the DI and DO function variable info and configures each row. Start then
 * registers every polled address with the parent DidoManageControl and starts a 500 ms
 * DispatcherTimer that refreshes the display. Unloaded and OnDestroyWindow both end in Stop, which
 * unregisters the addresses and drops the timer. The ForceDI, ForceDO and StopForce handlers write
 * the force-enable register and unlock the force toggles of at most one group at a time.
 */
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using InoFunctionDiagramControl.Utility;
using DIDOSettingPage.Define;


namespace DIDOSettingPage.View
{
    public partial class DIDOMonitorFor660View : InoFunctionDiagramControl.View.UserControlDisposeBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// These register addresses serve as AddBindVar and RemoveVar keys (as strings) and for
        /// reads. BindVar and UnBindVar list the same set, so an address changed or added here must
        /// be kept matched in both.
        /// </summary>
        private int DIStatusAddr = 2819;     //IO状态
        private int DOStatusAddr = 2821;     //IO状态
        private int SpeedCalcCountAddr = 2829;  //转速计算值
        private int AbsolutePosCalcCountAddr = 2823;  //分频脉冲计算值
        private int SpeedAnalogAddr = 848;               //速度模拟量
        private int TorqueAnalogAddr = 849;               //转矩模拟量
        
        /// <summary>
        /// Stays null when no PageView is found at load. The timer refreshes the DI and DO rows
        /// only while this one is non-null, and the rows receive it through SetMsg.
        /// </summary>
        private VariableInfo_Iner _varInfoDiFunc = null;
        private readonly int ControlModeAddr = 2909;
        private VariableInfo_Iner _varInfoDoFunc = null;
        /// <summary>
        /// Created anew by Start and set back to null by Stop, so null means the view is not
        /// polling.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer;
        PageView _pageView;
        private int _curentMode = 0;
        private int _iSpeedCountCalc = 0;
        private int _iAbsolutePosCalcCount = 0;
        string _controlMode;

        /// <summary>
        /// Loaded can fire again after Unloaded when the control is re-attached, so OnLoad and
        /// therefore Start run on every attach, pairing with the Stop done on each Unloaded.
        /// </summary>
        public  DIDOMonitorFor660View()
        {
            InitializeComponent();
            this.Loaded += OnLoad;
            this.Unloaded += (sender, args) => { Stop(); };
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // DataContext points at the view itself so the XAML can bind to ControlMode and the
            // other properties raised through PropertyChanged.
            this.DataContext = this;

            _pageView = Helper.FindVisualParent<PageView>(this);

            if (_pageView != null)
            {
                // Variable info is fetched before InitUI because SetMsg hands these objects to the
                // rows; without a PageView both stay null and the rows receive null.
                _varInfoDiFunc = _pageView.GetVariableInfo(InOutFunctionUiControllerBase.DI_BASE_ADDR.ToString());
                _varInfoDoFunc = _pageView.GetVariableInfo(InOutFunctionUiControllerBase.DO_BASE_ADDR.ToString());
            }
           
            InitUI();
            Start();
        }

        /// <summary>
        /// Registers every address the timer reads with the nearest DidoManageControl ancestor; if
        /// there is none, nothing is registered and no error is raised.
        /// </summary>
        private void BindVar()
        {
            DidoManageControl pControl = Helper.FindVisualParent<DidoManageControl>(this);

            if (pControl != null)
            {
                pControl.AddBindVar(ControlModeAddr.ToString());
                pControl.AddBindVar(DIStatusAddr.ToString());
                pControl.AddBindVar(DOStatusAddr.ToString());
                pControl.AddBindVar(SpeedCalcCountAddr.ToString());
                pControl.AddBindVar(AbsolutePosCalcCountAddr.ToString());
                pControl.AddBindVar(SpeedAnalogAddr.ToString());
                pControl.AddBindVar(TorqueAnalogAddr.ToString());

                //DI
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI1_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI2_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI3_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI4_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI5_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI8_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DI9_FUNCTION_ADRR.ToString());

                //DO
                pControl.AddBindVar(InOutFunctionUiControllerBase.DO1_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DO2_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DO3_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DO4_FUNCTION_ADRR.ToString());
                pControl.AddBindVar(InOutFunctionUiControllerBase.DO5_FUNCTION_ADRR.ToString());
            }
        }
        /// <summary>
        /// Mirror of BindVar, removing the same keys; an entry added to one list needs the same
        /// entry in the other.
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl pControl = Helper.FindVisualParent<DidoManageControl>(this);

            if (pControl != null)
            {
                pControl.RemoveVar(ControlModeAddr.ToString());
                pControl.RemoveVar(DIStatusAddr.ToString());
                pControl.RemoveVar(DOStatusAddr.ToString());
                pControl.RemoveVar(SpeedCalcCountAddr.ToString());
                pControl.RemoveVar(AbsolutePosCalcCountAddr.ToString());
                pControl.RemoveVar(SpeedAnalogAddr.ToString());
                pControl.RemoveVar(TorqueAnalogAddr.ToString());

                //DI
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI1_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI2_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI3_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI4_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI5_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI8_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DI9_FUNCTION_ADRR.ToString());
                
                //DO
                pControl.RemoveVar(InOutFunctionUiControllerBase.DO1_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DO2_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DO3_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DO4_FUNCTION_ADRR.ToString());
                pControl.RemoveVar(InOutFunctionUiControllerBase.DO5_FUNCTION_ADRR.ToString());
            }
        }

        /// <summary>
        /// Only the force-enable register is cleared here. Unlike StopForceIO, this leaves the
        /// force event and force value registers as they are and does not reset the toggles.
        /// </summary>
        public override void OnDestroyWindow()
        {
            //退出状态，主动关闭强制输出
            if (_pageView != null)
            {
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_ENABLE, (double)DidoValue.DISABLE);
            }
            Stop();
        }

        /// <summary>
        /// Gives each row its label, function address, shared status register, force register, bit
        /// offset and low-valid flag. It runs after the variable info lookup in OnLoad.
        /// </summary>
        private void InitUI()
        {
            controlDI1.SetName("DI1 9");
            controlDI2.SetName("DI2 10");
            controlDI3.SetName("DI3 34");
            controlDI4.SetName("DI4 8");
            controlDI5.SetName("DI5 33");
            controlDI8.SetName("DI8 30");
            controlDI9.SetName("DI9 12");

            //绑定变量
            controlDI1.SetMsg(InOutFunctionUiControllerBase.DI1_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI2.SetMsg(InOutFunctionUiControllerBase.DI2_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI3.SetMsg(InOutFunctionUiControllerBase.DI3_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI4.SetMsg(InOutFunctionUiControllerBase.DI4_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI5.SetMsg(InOutFunctionUiControllerBase.DI5_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI8.SetMsg(InOutFunctionUiControllerBase.DI8_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);
            controlDI9.SetMsg(InOutFunctionUiControllerBase.DI9_FUNCTION_ADRR, DIStatusAddr, (int)BaseReg.DIDO_FORCE_EVENT, _varInfoDiFunc);

            //设置偏移
            controlDI1.Offset = (int)DIDO.DI1_OFFSET;
            controlDI2.Offset = (int)DIDO.DI2_OFFSET;
            controlDI3.Offset = (int)DIDO.DI3_OFFSET;
            controlDI4.Offset = (int)DIDO.DI4_OFFSET;
            controlDI5.Offset = (int)DIDO.DI5_OFFSET;
            controlDI8.Offset = (int)DIDO.DI8_OFFSET;
            controlDI9.Offset = (int)DIDO.DI9_OFFSET;

            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;
            controlDI8.IsLowValid = true;
            controlDI9.IsLowValid = true;

            controlDO1.SetName("7 DO1+", "6 DO1-");
            controlDO2.SetName("5 DO2+", "4 DO2-");
            controlDO3.SetName("3 DO3+", "2 DO3-");
            controlDO4.SetName("1 DO4+", "26 DO4-");
            controlDO5.SetName("28 DO5+", "27 DO5-");

            controlDO1.Offset = (int)DIDO.DO1_OFFSET;
            controlDO2.Offset = (int)DIDO.DO2_OFFSET;
            controlDO3.Offset = (int)DIDO.DO3_OFFSET;
            controlDO4.Offset = (int)DIDO.DO4_OFFSET;
            controlDO5.Offset = (int)DIDO.DO5_OFFSET;

            controlDO1.IsLowValid = true;
            controlDO2.IsLowValid = true;
            controlDO3.IsLowValid = true;
            controlDO4.IsLowValid = true;
            controlDO5.IsLowValid = true;

            //绑定变量
            controlDO1.SetMsg(InOutFunctionUiControllerBase.DO1_FUNCTION_ADRR, DOStatusAddr, (int)BaseReg.DIDO_FORCE_VALUE, _varInfoDoFunc);
            controlDO2.SetMsg(InOutFunctionUiControllerBase.DO2_FUNCTION_ADRR, DOStatusAddr, (int)BaseReg.DIDO_FORCE_VALUE, _varInfoDoFunc);
            controlDO3.SetMsg(InOutFunctionUiControllerBase.DO3_FUNCTION_ADRR, DOStatusAddr, (int)BaseReg.DIDO_FORCE_VALUE, _varInfoDoFunc);
            controlDO4.SetMsg(InOutFunctionUiControllerBase.DO4_FUNCTION_ADRR, DOStatusAddr, (int)BaseReg.DIDO_FORCE_VALUE, _varInfoDoFunc);
            controlDO5.SetMsg(InOutFunctionUiControllerBase.DO5_FUNCTION_ADRR, DOStatusAddr, (int)BaseReg.DIDO_FORCE_VALUE, _varInfoDoFunc);

        }


        /// <summary>
        /// Reads the raw mode as a double, truncates it, and maps torque, speed and position to
        /// localized strings. Any other value leaves ControlMode at its previous text, or null
        /// before the first match. FindResource throws when a key is missing, and the timer's catch
        /// swallows that exception, ending the tick early.
        /// </summary>
        private void UpdateControlModeUi()
        {
            if (_pageView != null)
            {
                _curentMode = (int)_pageView.GetVarVal(ControlModeAddr);
                switch (_curentMode)
                {
                    case (int)Define.ControlMode.TORQUE_MODE:
                        ControlMode = (string)Application.Current.FindResource("TorqueMode");
                        break;
                    case (int)Define.ControlMode.SPEED_MODE:
                        ControlMode = (string)Application.Current.FindResource("SpeedMode");
                        break;
                    case (int)Define.ControlMode.POSITION_MODE:
                        ControlMode = (string)Application.Current.FindResource("PositionMode");
                        break;
                    default:
                        //未知
                        break;
                }
            }
        }
      
        /// <summary>
        /// 转速计算值
        /// </summary>
        /// 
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

        /// <summary>
        /// /分频脉冲计算值
        /// </summary>
        /// 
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
        /// The setter raises PropertyChanged on every assignment, even when the text is unchanged,
        /// so each tick with a known mode re-notifies the binding.
        /// </summary>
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
        /// Registers the addresses before the timer starts, so they are bound by the first tick.
        /// DispatcherTimer ticks run on the dispatcher thread, which lets OnTimerTick write to
        /// controls directly. It always returns true.
        /// </summary>
        public bool Start()
        {
            BindVar();
            _timer = new DispatcherTimer();
            _timer.Tick += new EventHandler(OnTimerTick);
            // 500 ms, from TimeSpan(days, hours, minutes, seconds, milliseconds).
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();
            return true;
        }
        /// <summary>
        /// Unregisters before stopping the timer; a second call finds the timer already null and
        /// only repeats the RemoveVar calls.
        /// </summary>
        public void Stop()
        {
            UnBindVar();
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }

        }

        /// <summary>
        /// Refreshes in a fixed order: control mode, speed count, DI and DO rows, divided-pulse
        /// count. Any exception ends the tick silently, so later steps are skipped for that tick
        /// but the timer keeps running. For example, a failing mode read leaves every displayed
        /// value as it was until a later tick succeeds.
        /// </summary>
        void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (_pageView != null)
                {
                    UpdateControlModeUi();

                    //update speedvar
                    double var = _pageView.GetVariableValue(SpeedCalcCountAddr.ToString());
                    SpeedCalc.Text = var.ToString();

                    //刷新DI/DO
                    if (_varInfoDiFunc != null)
                    {
                        controlDI1.UpdtateStatus();
                        controlDI2.UpdtateStatus();
                        controlDI3.UpdtateStatus();
                        controlDI4.UpdtateStatus();
                        controlDI5.UpdtateStatus();
                        controlDI8.UpdtateStatus();
                        controlDI9.UpdtateStatus();

                        controlDO1.UpdtateStatus();
                        controlDO2.UpdtateStatus();
                        controlDO3.UpdtateStatus();
                        controlDO4.UpdtateStatus();
                        controlDO5.UpdtateStatus();
                    }

                    double dOutFre = _pageView.GetVariableValue(AbsolutePosCalcCountAddr.ToString());
                    FrequencyDivisionCalc.Text = dOutFre.ToString();
                }
            }
            catch { }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot become a null invocation.
            var handle = PropertyChanged;

            if (handle != null)
            {
                handle(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Asks for confirmation with a WinForms message box built from localized resources.
        /// Anything but OK, including closing the box, undoes the selection by checking StopForce
        /// and running StopForceIO.
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DITip"), (string)System.Windows.Application.Current.FindResource("DITitle"),
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDI.IsChecked = false;
                // If StopForce was not yet checked, this raises StopForce_Checked, so StopForceIO
                // runs twice and writes the same register values both times.
                this.StopForce.IsChecked = true;

                StopForceIO();

                return;
            }

            if (_pageView != null)
            {
                // DI forcing writes ENABLE to the force-enable register, while ForceDO writes
                // FORCE_OUTPUT to the same register, so only one force kind is active at a time.
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_ENABLE, (double)DidoValue.ENABLE);
            }

            // Only the DI toggles are unlocked and the DO toggles are locked, so only one group
            // can be toggled at a time.
            EnableForceDI(true);
            EnableForceDO(false);
        }

        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DOTip"), (string)System.Windows.Application.Current.FindResource("DOTitle"),
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDO.IsChecked = false;
                this.StopForce.IsChecked = true;

                StopForceIO();

                return;
            }

            if (_pageView != null)
            {
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_ENABLE, (double)DidoValue.FORCE_OUTPUT);
            }

            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// Clears the device side first: force-enable off, FORCE_EVENT_ALL to the event register
        /// and DISABLE to the value register. It then unchecks and locks every row toggle. Without
        /// a PageView no registers are written, but the toggles are still reset and locked.
        /// </summary>
        private void StopForceIO()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_ENABLE, (double)DidoValue.DISABLE);
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_EVENT, (double)DidoValue.FORCE_EVENT_ALL);
                _pageView.WriteVal((int)BaseReg.DIDO_FORCE_VALUE, (double)DidoValue.DISABLE);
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

        private void ResetDIToggle()
        {
            controlDI1.RestToggle();
            controlDI2.RestToggle();
            controlDI3.RestToggle();
            controlDI4.RestToggle();
            controlDI5.RestToggle();
            controlDI8.RestToggle();
            controlDI9.RestToggle();
        }

        private void ResetDOToggle()
        {
            controlDO1.RestToggle();
            controlDO2.RestToggle();
            controlDO3.RestToggle();
            controlDO4.RestToggle();
            controlDO5.RestToggle();
        }

        /// <summary>
        /// enable DI
        /// </summary>
        /// <param name="bEnable"></param>
        private void EnableForceDI(bool bEnable)
        {
            controlDI1.IsEnableForce = bEnable;
            controlDI2.IsEnableForce = bEnable;
            controlDI3.IsEnableForce = bEnable;
            controlDI4.IsEnableForce = bEnable;
            controlDI5.IsEnableForce = bEnable;
            controlDI8.IsEnableForce = bEnable;
            controlDI9.IsEnableForce = bEnable;
        }

        /// <summary>
        /// enable DO
        /// </summary>
        /// <param name="bEnable"></param>
        private void EnableForceDO(bool bEnable)
        {
            controlDO1.IsEnableForce = bEnable;
            controlDO2.IsEnableForce = bEnable;
            controlDO3.IsEnableForce = bEnable;
            controlDO4.IsEnableForce = bEnable;
            controlDO5.IsEnableForce = bEnable;
        }
    }
}
