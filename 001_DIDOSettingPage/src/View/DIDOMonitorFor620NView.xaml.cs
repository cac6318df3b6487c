/*
 * Monitors a drive's digital inputs and outputs, its control mode and two count values, and lets
 * the user force either the DI or the DO signals. On load it finds the enclosing PageView, fetches
 * the DI and DO function descriptions and configures each indicator in InitUI. Start then
 * registers the watched addresses with the enclosing DidoManageControl and starts a 500 ms timer;
 * each tick reads the mode and the counts and asks every indicator to refresh. The force handlers
 * write a mode value to address 3345 and enable forcing on one group only. StopForceIO clears
 * forcing, and Stop unregisters the addresses on unload or destroy.
 */
namespace DIDOSettingPage.View
{
    /// <summary>
    /// DIDOMonitorFor620NView.xaml 的交互逻辑
    /// </summary>
    using System; 
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.ComponentModel;
    using InoFunctionDiagramControl.Utility;
    using System.Windows.Forms; 
    using InoFunctionDiagramControl.View;
using InoFunctionDiagramControl.Interface;
    public partial class DIDOMonitorFor620NView : UserControlDisposeBase, INotifyPropertyChanged
    {
        /// <summary>
        /// These status addresses are shared: every DI control tests a bit of DIStatusAddr and
        /// every DO control tests a bit of DOStatusAddr, each at its own Offset.
        /// </summary>
        private int DIStatusAddr = 2819;
        private int DOStatusAddr = 2821;
        private int SpeedCalcCountAddr = 2829;
        private int AbsolutePosCalcCountAddr = 2823;
        private int SpeedAnalogAddr = 848;
        private int TorqueAnalogAddr = 849;
        private readonly int ControlModeAddr = 2909;
        /// <summary>
        /// Function descriptions the indicators use to turn a function value into a name. They stay
        /// null when no PageView is found.
        /// </summary>
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDiFunc;
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDoFunc;
        /// <summary>
        /// Created in Start and set to null in Stop.
        /// </summary>
        private DispatcherTimer _timer; 

        private PageView _pageView = null;
        private int _curentMode;
        private int _iSpeedCountCalc;
        private int _iAbsolutePosCalcCount;
        private string _controlMode; 
        public DIDOMonitorFor620NView()
        {
            InitializeComponent();
            this.Loaded += this.OnLoad;
            this.Unloaded += (sender, args) =>
            {
                Stop();
            };
        }

        /// <summary>
        /// The order matters: InitUI passes the two function descriptions to SetMsg, so they must
        /// be fetched first, and Start must come last so the indicators are configured before the
        /// first tick.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Makes ControlMode and the count properties available to the XAML bindings.
            this.DataContext = this;

            //页面读写操作中心
            _pageView = Helper.FindVisualParent<PageView>(this);


            if(_pageView!=null)
            {
                // Addresses 770 and 1024 are also the function addresses of the first DI and DO
                // indicators. The description read from each serves its whole group.
                _varInfoDiFunc = _pageView.GetVariableInfo(770.ToString());
                _varInfoDoFunc = _pageView.GetVariableInfo(1024.ToString());
            
            }
            InitUI();
            Start();
        }

        /// <summary>
        /// Registers every address that the tick or the indicators read with the enclosing
        /// DidoManageControl. If that ancestor is not found, nothing is registered.
        /// </summary>
        private void BindVar()
        {
            DidoManageControl mainControl = Helper.FindVisualParent<DidoManageControl>(this);
            if (mainControl != null)
            {
                mainControl.AddBindVar(ControlModeAddr.ToString());//控制模式地址
                mainControl.AddBindVar(DIStatusAddr.ToString()); //DI信号状态
                mainControl.AddBindVar(DOStatusAddr.ToString());//DO信号状态
                mainControl.AddBindVar(SpeedCalcCountAddr.ToString());  //速度计算脉冲
                mainControl.AddBindVar(AbsolutePosCalcCountAddr.ToString());//绝对位置计算脉冲
                mainControl.AddBindVar(SpeedAnalogAddr.ToString());//速度模拟量
                mainControl.AddBindVar(TorqueAnalogAddr.ToString());//力矩模拟量
                //基本DI功能
                mainControl.AddBindVar(770.ToString());
                mainControl.AddBindVar(772.ToString());
                mainControl.AddBindVar(774.ToString());
                mainControl.AddBindVar(776.ToString());
                mainControl.AddBindVar(778.ToString());
                mainControl.AddBindVar(780.ToString());
                mainControl.AddBindVar(784.ToString());
                mainControl.AddBindVar(786.ToString());

                //基本DO功能
                mainControl.AddBindVar(1024.ToString());
                mainControl.AddBindVar(1026.ToString());
                mainControl.AddBindVar(1028.ToString());

            }
        }

        /// <summary>
        /// Counterpart of BindVar, called from Stop. Like BindVar, it does nothing when no
        /// DidoManageControl ancestor is found.
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl mainControl = Helper.FindVisualParent<DidoManageControl>(this);
            if (mainControl != null)
            {
                mainControl.RemoveVar(ControlModeAddr.ToString());//控制模式地址
                mainControl.RemoveVar(DIStatusAddr.ToString()); //DI信号状态
                mainControl.RemoveVar(DOStatusAddr.ToString());//DO信号状态
                mainControl.RemoveVar(SpeedCalcCountAddr.ToString());  //速度计算脉冲
                mainControl.RemoveVar(AbsolutePosCalcCountAddr.ToString());//绝对位置计算脉冲
                mainControl.RemoveVar(SpeedAnalogAddr.ToString());//速度模拟量
                mainControl.RemoveVar(TorqueAnalogAddr.ToString());//力矩模拟量
                //基本功能（地址和变动变量的地址）
                mainControl.RemoveVar(770.ToString());
                mainControl.RemoveVar(772.ToString());
                mainControl.RemoveVar(774.ToString());
                mainControl.RemoveVar(776.ToString());
                mainControl.RemoveVar(778.ToString());
                mainControl.RemoveVar(780.ToString());
                mainControl.RemoveVar(784.ToString());
                mainControl.RemoveVar(786.ToString());


                mainControl.RemoveVar(1024.ToString());
                mainControl.RemoveVar(1026.ToString());
                mainControl.RemoveVar(1028.ToString());

                mainControl.RemoveVar(1030.ToString());
                mainControl.RemoveVar(1032.ToString());
            }
        }

        /// <summary>
        /// Writes 0 to 3345, the same value StopForceIO writes to end forcing, before stopping the
        /// timer and unregistering the addresses.
        /// </summary>
        public override void OnDestroyWindow()
        {
            if (_pageView != null)
            {
                //强制DI/DO  必需和InOut操作接口配合使用
                _pageView.WriteVal(3345, 0);
            }
            Stop();
        }
 
        /// <summary>
        /// Each indicator gets its own function address, the shared status address of its group,
        /// the group's force address and its bit position. DI controls use force address 3346 and
        /// DO controls use 3347.
        /// </summary>
        private void InitUI()
        {
            //DI功能 status
            controlDI1.SetName("DI1 9");
            controlDI2.SetName("DI2 10");
            controlDI3.SetName("DI3 34");
            controlDI4.SetName("DI4 8");
            controlDI5.SetName("DI5 33");
            controlDI6.SetName("DI6 32");
            controlDI8.SetName("DI8 30");
            controlDI9.SetName("DI9 12");

            controlDI1.SetMsg(770, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI2.SetMsg(772, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI3.SetMsg(774, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI4.SetMsg(776, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI5.SetMsg(778, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI6.SetMsg(780, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI8.SetMsg(784, DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI9.SetMsg(786, DIStatusAddr, 3346, _varInfoDiFunc);

            //偏移位置
            controlDI1.Offset = 0;
            controlDI2.Offset = 1;
            controlDI3.Offset =2;
            controlDI4.Offset =3;
            controlDI5.Offset =4;
            controlDI6.Offset =5;
            controlDI8.Offset =7;
            controlDI9.Offset =8;

            // Every indicator here treats a 0 bit as on.
            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;
            controlDI6.IsLowValid = true;
            controlDI8.IsLowValid = true;
            controlDI9.IsLowValid = true;


            //DO功能 status
            controlDO1.SetName("7 DO1+", "6 DO1-");
            controlDO2.SetName("5 DO2+", "4 DO2-");
            controlDO3.SetName("3 DO3+", "2 DO3-");

            controlDO1.Offset = 0;
            controlDO2.Offset = 1;
            controlDO3.Offset = 2;

            controlDO1.IsLowValid = true;
            controlDO2.IsLowValid = true;
            controlDO3.IsLowValid = true;


            controlDO1.SetMsg(1024, DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO2.SetMsg(1026, DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO3.SetMsg(1028, DOStatusAddr, 3347, _varInfoDoFunc);

          
        }
 
        /// <summary>
        /// Modes 2, 1 and 4 map to localized strings from application resources. Any other value
        /// leaves ControlMode showing its last text.
        /// </summary>
        private void UpdateControlModeUi()
        {
            if (_pageView != null)
            {
                this._curentMode = (int)_pageView.GetVarVal(ControlModeAddr);
                switch (this._curentMode)
                {
                    case 2:
                        ControlMode = (string)System.Windows.Application.Current.FindResource("SpeedMode");
                        return;

                    case 1:
                        ControlMode = (string)System.Windows.Application.Current.FindResource("TorqueMode");
                        return;

                    case 4:
                        ControlMode = (string)System.Windows.Application.Current.FindResource("PositionMode");
                        return;
                }
            }
        }

        public int SpeedCountCalc
        {
            get
            {
                return this._iSpeedCountCalc;
            }
            set
            {
                this._iSpeedCountCalc = value;
                this.OnPropertyChanged("SpeedCountCalc");
            }
        }

        public int AbsolutePosCalcCount
        {
            get
            {
                return this._iAbsolutePosCalcCount;
            }
            set
            {
                this._iAbsolutePosCalcCount = value;
                this.OnPropertyChanged("AbsolutePosCalcCount");
            }
        }

        public string ControlMode
        {
            get
            {
                return this._controlMode;
            }
            set
            {
                this._controlMode = value;
                this.OnPropertyChanged("ControlMode");
            }
        }

        /// <summary>
        /// Each call binds the addresses and creates a new timer. DispatcherTimer ticks run on the
        /// UI thread, so the tick handler can update controls directly.
        /// </summary>
        public bool Start()
        {
            BindVar();
            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerTick;
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start(); 
            return true;
        }

        /// <summary>
        /// Runs on Unloaded and from OnDestroyWindow. The null check lets it run even when no timer
        /// exists.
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
        /// Any exception inside a tick is discarded, so the timer keeps firing on later ticks.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                if(_pageView!=null)
                {
                    UpdateControlModeUi();

                double fSpeedCounMontr=_pageView.GetVariableValue(SpeedCalcCountAddr.ToString());
                SpeedCalc.Text = fSpeedCounMontr.ToString();

                

                // Both the DI and the DO indicators refresh only when the DI function description
                // was found.
                if (_varInfoDiFunc != null)
                {
                    controlDI1.UpdtateStatus();
                    controlDI2.UpdtateStatus();
                    controlDI3.UpdtateStatus();
                    controlDI4.UpdtateStatus();
                    controlDI5.UpdtateStatus();
                    controlDI6.UpdtateStatus();
                    controlDI8.UpdtateStatus();
                    controlDI9.UpdtateStatus();
                    controlDO1.UpdtateStatus();
                    controlDO2.UpdtateStatus();
                    controlDO3.UpdtateStatus();
                }

                double fPosCountMontr = _pageView.GetVariableValue(AbsolutePosCalcCountAddr.ToString());
                FrequencyDivisionCalc.Text = fPosCountMontr.ToString();
                }
            }
            catch
            {
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
 
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged!=null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// If the user cancels the warning, the selection moves back to StopForce and forcing is
        /// cleared. On OK, 3345 is set to 1 and only the DI force buttons are enabled.
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show((string)(System.Windows.Application.Current.FindResource("DITip")), (string)(System.Windows.Application.Current.FindResource("DITitle")), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDI.IsChecked = false;
                this.StopForce.IsChecked = true;
                this.StopForceIO();
            }
            else
            {
                if (this._pageView != null)
                {
                    //强制DI/DO  必需和InOut操作接口配合使用
                    this._pageView.WriteVal(3345, 1); //3345   
                }
                this.EnableForceDI(true);
                this.EnableForceDO(false);
            }
        }

        /// <summary>
        /// Same flow as ForceDI_Checked, except that it writes 2 and enables only the DO force
        /// buttons.
        /// </summary>
        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show((string)(System.Windows.Application.Current.FindResource("DOTip")), (string)(System.Windows.Application.Current.FindResource("DOTitle")), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.OK)
            {
                this.ForceDO.IsChecked = false;
                this.StopForce.IsChecked = true;
                this.StopForceIO();
            }
            else
            {
                if (this._pageView != null)
                {
                    //强制DI/DO  必需和InOut操作接口配合使用
                    this._pageView.WriteVal(3345, 2); //3345
                }
                this.EnableForceDI(false);
                this.EnableForceDO(true);
            }
        }

        /// <summary>
        /// Clears the force command, masks all DI force bits and resets the DO force value. It then
        /// resets every toggle and disables forcing on both groups; this UI reset happens even
        /// without a PageView.
        /// </summary>
        private void StopForceIO()
        {
            if (this._pageView != null)
            {
                //清水Force命令
                this._pageView.WriteVal(3345, 0); //3345
   
                //force di mask   all mask
                this._pageView.WriteVal(3346, 511); //3346 

                //force do value  all reset
                this._pageView.WriteVal(3347, 0); //3347  
            }
            // Resetting the toggles keeps any force button from staying on after forcing ends.
            this.ResetDIToggle();
            this.ResetDOToggle();
            this.EnableForceDI(false);
            this.EnableForceDO(false);
        }

        private void StopForce_Checked(object sender, RoutedEventArgs e)
        {
            this.StopForceIO();
        }

        private void ResetDIToggle()
        {
            this.controlDI1.RestToggle();
            this.controlDI2.RestToggle();
            this.controlDI3.RestToggle();
            this.controlDI4.RestToggle();
            this.controlDI5.RestToggle();
            this.controlDI6.RestToggle();
            this.controlDI8.RestToggle();
            this.controlDI9.RestToggle();
        }

        private void ResetDOToggle()
        {
            this.controlDO1.RestToggle();
            this.controlDO2.RestToggle();
            this.controlDO3.RestToggle();
        }

        /// <summary>
        /// Sets IsEnableForce on all eight DI indicators. EnableForceDO does the same for the three
        /// DO indicators.
        /// </summary>
        private void EnableForceDI(bool bEnable)
        {
            this.controlDI1.IsEnableForce = bEnable;
            this.controlDI2.IsEnableForce = bEnable;
            this.controlDI3.IsEnableForce = bEnable;
            this.controlDI4.IsEnableForce = bEnable;
            this.controlDI5.IsEnableForce = bEnable;
            this.controlDI6.IsEnableForce = bEnable;
            this.controlDI8.IsEnableForce = bEnable;
            this.controlDI9.IsEnableForce = bEnable;
        }

        private void EnableForceDO(bool bEnable)
        {
            this.controlDO1.IsEnableForce = bEnable;
            this.controlDO2.IsEnableForce = bEnable;
            this.controlDO3.IsEnableForce = bEnable;
        }
     }
}
