/*
 * Monitors nine digital inputs, five digital outputs, two analog inputs and two analog outputs of
 * a drive on a 500 ms timer, and lets the user force either the inputs or the outputs. On Loaded
 * it finds the parent PageView, fetches variable info for the first DI and DO watch addresses,
 * configures every DI and DO control, registers all polled addresses with the parent
 * DidoManageControl and starts the timer. Each tick reads the run mode first, because UpdateAIAO
 * uses that mode to choose torque or speed scaling. It then refreshes the analog values, both
 * counters and every DI and DO control. The force handlers write an IODebuggingMode value to
 * PP_Dido_Mode, and StopForceIO and OnDestroyWindow write Default back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// Interaction logic for DIDOMonitorView.xaml
    /// </summary>
    public partial class DIDOMonitorView : UserControlDisposeBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Hex register addresses; BindVar turns them into decimal text, so 0xB03 becomes 2819, the
        /// same number the 620F view uses for its DI status word.
        /// </summary>
        private int DIStatusAddr = 0xB03;
        private int DOStatusAddr = 0xB05;
        private int SpeedCalcCountAddr = 0xB0D;
        private int AbsolutePosCalcCountAddr = 0xB07;
        /// <summary>
        /// Analog input and output voltage registers, read on every tick by UpdateAIAO.
        /// </summary>
        private int AI1VolageAddr = 0xB15;
        private int AI2VolageAddr = 0xB16;
        private int AO1VolageAddr = 0xB57;
        private int AO2VolageAddr = 0xB58;
        /// <summary>
        /// Scaling values that UpdateAIAO multiplies the analog input voltages by: torque in torque
        /// mode, speed in any other mode.
        /// </summary>
        private int SpeedAnalogAddr = 0x0350;
        private int TorqueAnalogAddr = 0x0351;
        /// <summary>
        /// 0xB5D is 2909, the same address the 620F view reads as its control mode.
        /// </summary>
        private int ServoRunModeAddr = 0xB5D;
        /// <summary>
        /// Variable info for the first DI and DO watch addresses. When no PageView is found these
        /// stay null and the ticks skip the DI and DO refresh.
        /// </summary>
        private VariableInfo_Iner _varInfoDiFunc;
        private VariableInfo_Iner _varInfoDoFunc;
        private DispatcherTimer _timer;
        private PageView _pageView;
        /// <summary>
        /// UpdateControlModeUi writes this and UpdateAIAO reads it in the same tick, so the call
        /// order in OnTimerTick matters.
        /// </summary>
        private int _curentMode;
        private int _iSpeedCountCalc;
        private int _iAbsolutePosCalcCount;
        private string _controlMode;
        /// <summary>
        /// Backing fields for the bound analog properties, which UpdateAIAO rewrites each tick.
        /// </summary>
        private double _aI1Voltage;
        private double _aI2Voltage;
        private double _aO1Voltage;
        private double _aO2Voltage;
        private double _aI1RevPerMin;
        private double _aI2RevPerMin;

        /// <summary>
        /// Setup is deferred to Loaded because both parents are found by walking the visual tree,
        /// which exists only once the control is loaded.
        /// </summary>
        public DIDOMonitorView()
        {
            InitializeComponent();
            Loaded += OnLoad;
            // Unloading unbinds and stops the timer. A later reload runs OnLoad again, which
            // repeats InitUI and Start.
            Unloaded += (sender, args) => Stop();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Lets the XAML bindings to the voltage, speed and mode properties resolve against
            // this control.
            DataContext = this;
            _pageView = Helper.FindVisualParent<PageView>(this);
            if (_pageView != null)
            {
                // The lookup keys come from the same constants that SetMsg receives for DI1 and
                // DO1, so the controls and this info refer to the same addresses.
                _varInfoDiFunc = _pageView.GetVariableInfo(VariableAddress.DF_Dido_DI_Watch1.ToString());
                _varInfoDoFunc = _pageView.GetVariableInfo(VariableAddress.DF_Dido_DO_Watch1.ToString());
            }
            // InitUI must follow the lookups because it passes the var infos to SetMsg; Start runs
            // last so the first tick finds configured controls.
            InitUI();
            Start();
        }
        /// <summary>
        /// Keys are the decimal text of each int address (0xB03 becomes "2819"), the
        /// VariableAddress constants included. UnBindVar must remove exactly the same
        /// keys that are added here.
        /// </summary>
        private void BindVar()
        {
            DidoManageControl p = Helper.FindVisualParent<DidoManageControl>(this);
            if (p != null)
            {
                // The run mode is registered first, but the order of registrations carries no
                // meaning here; only the key set must match UnBindVar.
                p.AddBindVar(ServoRunModeAddr.ToString());
                p.AddBindVar(DIStatusAddr.ToString());
                p.AddBindVar(DOStatusAddr.ToString());
                p.AddBindVar(SpeedCalcCountAddr.ToString());
                p.AddBindVar(AbsolutePosCalcCountAddr.ToString());
                p.AddBindVar(AI1VolageAddr.ToString());
                p.AddBindVar(AI2VolageAddr.ToString());

                p.AddBindVar(SpeedAnalogAddr.ToString());
                p.AddBindVar(TorqueAnalogAddr.ToString());

                p.AddBindVar(AO1VolageAddr.ToString());
                p.AddBindVar(AO2VolageAddr.ToString());

                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch1.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch2.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch3.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch4.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch5.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch6.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch7.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch8.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DI_Watch9.ToString());

                p.AddBindVar(VariableAddress.DF_Dido_DO_Watch1.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DO_Watch2.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DO_Watch3.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DO_Watch4.ToString());
                p.AddBindVar(VariableAddress.DF_Dido_DO_Watch5.ToString());
            }
        }
        /// <summary>
        /// Removes every key that BindVar added, using the same expressions; Stop calls this on
        /// each unload.
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl p = Helper.FindVisualParent<DidoManageControl>(this);
            if (p != null)
            {
                p.RemoveVar(ServoRunModeAddr.ToString());
                p.RemoveVar(DIStatusAddr.ToString());
                p.RemoveVar(DOStatusAddr.ToString());
                p.RemoveVar(SpeedCalcCountAddr.ToString());
                p.RemoveVar(AbsolutePosCalcCountAddr.ToString());
                p.RemoveVar(AI1VolageAddr.ToString());
                p.RemoveVar(AI2VolageAddr.ToString());

                p.RemoveVar(SpeedAnalogAddr.ToString());
                p.RemoveVar(TorqueAnalogAddr.ToString());

                p.RemoveVar(AO1VolageAddr.ToString());
                p.RemoveVar(AO2VolageAddr.ToString());

                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch1.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch2.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch3.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch4.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch5.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch6.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch7.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch8.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DI_Watch9.ToString());

                p.RemoveVar(VariableAddress.DF_Dido_DO_Watch1.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DO_Watch2.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DO_Watch3.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DO_Watch4.ToString());
                p.RemoveVar(VariableAddress.DF_Dido_DO_Watch5.ToString());
            }
        }
        /// <summary>
        /// Puts PP_Dido_Mode back to IODebuggingMode.Default before stopping, so closing the window
        /// does not leave forcing active.
        /// </summary>
        public override void OnDestroyWindow()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal(VariableAddress.PP_Dido_Mode, (double)IODebuggingMode.Default);
            }
            Stop();
        }
      

        /// <summary>
        /// Sets each DI control's label, watch address, shared status word, PP_Dido_Valid as its
        /// force register and the shared DI info, then does the same for the DO controls with
        /// PP_Dido_InactiveMask.
        /// </summary>
        private void InitUI()
        {
            controlDI1.SetName("DI1 9");
            controlDI2.SetName("DI2 10");
            controlDI3.SetName("DI3 34");
            controlDI4.SetName("DI4 8");
            controlDI5.SetName("DI5 33");
            controlDI6.SetName("DI6 32");
            controlDI7.SetName("DI7 31");
            controlDI8.SetName("DI8 30");
            controlDI9.SetName("DI9 12");
            
            controlDI1.SetMsg(VariableAddress.DF_Dido_DI_Watch1, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI2.SetMsg(VariableAddress.DF_Dido_DI_Watch2, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI3.SetMsg(VariableAddress.DF_Dido_DI_Watch3, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI4.SetMsg(VariableAddress.DF_Dido_DI_Watch4, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI5.SetMsg(VariableAddress.DF_Dido_DI_Watch5, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI6.SetMsg(VariableAddress.DF_Dido_DI_Watch6, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI7.SetMsg(VariableAddress.DF_Dido_DI_Watch7, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI8.SetMsg(VariableAddress.DF_Dido_DI_Watch8, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);
            controlDI9.SetMsg(VariableAddress.DF_Dido_DI_Watch9, DIStatusAddr, VariableAddress.PP_Dido_Valid,
                _varInfoDiFunc);

            // Offsets run 0 to 8, one per DI number minus one, and tell apart controls that share
            // DIStatusAddr.
            controlDI1.Offset = 0;
            controlDI2.Offset = 1;
            controlDI3.Offset = 2;
            controlDI4.Offset = 3;
            controlDI5.Offset = 4;
            controlDI6.Offset = 5;
            controlDI7.Offset = 6;
            controlDI8.Offset = 7;
            controlDI9.Offset = 8;
            
            // Every DI and DO control here gets the same IsLowValid setting.
            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;
            controlDI6.IsLowValid = true;
            controlDI7.IsLowValid = true;
            controlDI8.IsLowValid = true;
            controlDI9.IsLowValid = true;
            
            // Each DO control gets two labels, one for its + side and one for its - side.
            controlDO1.SetName("7 DO1+","6 DO1-");
            controlDO2.SetName("5 DO2+","4 DO2-");
            controlDO3.SetName("3 DO3+","2 DO3-");
            controlDO4.SetName("1 DO4+","26 DO4-");
            controlDO5.SetName("28 DO5+","27 DO5-");
           
            // DO offsets run 0 to 4 within the shared DOStatusAddr word.
            controlDO1.Offset = 0;
            controlDO2.Offset = 1;
            controlDO3.Offset = 2;
            controlDO4.Offset = 3;
            controlDO5.Offset = 4;
          
            controlDO1.IsLowValid = true;
            controlDO2.IsLowValid = true;
            controlDO3.IsLowValid = true;
            controlDO4.IsLowValid = true;
            controlDO5.IsLowValid = true;
            
            // The DO controls share the DO status word, the PP_Dido_InactiveMask register and the
            // DO variable info.
            controlDO1.SetMsg(VariableAddress.DF_Dido_DO_Watch1, DOStatusAddr, VariableAddress.PP_Dido_InactiveMask,
                _varInfoDoFunc);
            controlDO2.SetMsg(VariableAddress.DF_Dido_DO_Watch2, DOStatusAddr, VariableAddress.PP_Dido_InactiveMask,
                _varInfoDoFunc);
            controlDO3.SetMsg(VariableAddress.DF_Dido_DO_Watch3, DOStatusAddr, VariableAddress.PP_Dido_InactiveMask,
                _varInfoDoFunc);
            controlDO4.SetMsg(VariableAddress.DF_Dido_DO_Watch4, DOStatusAddr, VariableAddress.PP_Dido_InactiveMask,
                _varInfoDoFunc);
            controlDO5.SetMsg(VariableAddress.DF_Dido_DO_Watch5, DOStatusAddr, VariableAddress.PP_Dido_InactiveMask,
                _varInfoDoFunc);
        }

        /// <summary>
        /// Compares the value, cast to int, with the three WordByte_3000_3002 modes and picks a
        /// localized name for each. Any other value leaves ControlMode unchanged, so the label
        /// keeps the last recognized mode. A missing resource throws, and the tick's catch absorbs
        /// it.
        /// </summary>
        private void UpdateControlModeUi()
        {
            if (_pageView != null)
            {
                _curentMode = (int) _pageView.GetVarVal(ServoRunModeAddr);
                switch (_curentMode)
                {
                    case (int) WordByte_3000_3002.Mode_T:
                        ControlMode = (string) System.Windows.Application.Current.FindResource("TorqueMode");
                        break;
                    case (int) WordByte_3000_3002.Mode_V:
                        ControlMode = (string) System.Windows.Application.Current.FindResource("SpeedMode");
                        break;
                    case (int) WordByte_3000_3002.Mode_P:
                        ControlMode = (string) System.Windows.Application.Current.FindResource("PositionMode");
                        break;
                }
            }
        }
        /// <summary>
        /// Setting the four voltage properties raises PropertyChanged for each one. The scaled
        /// values depend on _curentMode from the same tick. If _curentMode matches none of the
        /// three modes, the speed branch is used.
        /// </summary>
        private void UpdateAIAO()
        {
            if (_pageView != null)
            {
                AI1Voltage = _pageView.GetVarVal(AI1VolageAddr);
                AI2Voltage = _pageView.GetVarVal(AI2VolageAddr);

                AO1Voltage = _pageView.GetVarVal(AO1VolageAddr);
                AO2Voltage = _pageView.GetVarVal(AO2VolageAddr);
                
                if (_curentMode == (int)WordByte_3000_3002.Mode_T)
                {
                    double torque = _pageView.GetVarVal(TorqueAnalogAddr);
                    // In torque mode the result is voltage times torque times 10. For example, 2.5
                    // V with a torque value of 3 gives 2.5 * 3 * 100 / 10 = 75, shown with the "%"
                    // unit.
                    AI1RevPerMin = (AI1Voltage * torque * 100) / 10;
                    AI2RevPerMin = (AI2Voltage * torque * 100) / 10;
                    AIUnit.Content = "%";
                }
                else
                {

                    // Any other mode scales by speed. For example, 2.5 V with a speed value of
                    // 3000 gives 2.5 * 3000 / 10 = 750, shown as Rev/Min.
                    double rpm = _pageView.GetVarVal(SpeedAnalogAddr);
                    AI1RevPerMin = AI1Voltage * rpm / 10;
                    AI2RevPerMin = AI2Voltage * rpm / 10;
                    // The unit label is rewritten every tick, so it follows mode changes without
                    // any separate handler.
                    AIUnit.Content = "Rev/Min";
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
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string ControlMode
        {
            get { return _controlMode; }
            set
            {
                _controlMode = value;
                OnPropertyChanged("ControlMode");
            }
        }
        /// <summary>
        /// UpdateAIAO sets this and the other analog properties every 500 ms, so bound views are
        /// notified on each tick.
        /// </summary>
        public double AI1Voltage
        {
            get { return _aI1Voltage; }
            set
            {
                _aI1Voltage = value;
                OnPropertyChanged("AI1Voltage");
            }
        }

        public double AI2Voltage
        {
            get { return _aI2Voltage; }
            set
            {
                _aI2Voltage = value;
                OnPropertyChanged("AI2Voltage");
            }
        }
        public double AO1Voltage
        {
            get { return _aO1Voltage; }
            set
            {
                _aO1Voltage = value;
                OnPropertyChanged("AO1Voltage");
            }
        }

        public double AO2Voltage
        {
            get { return _aO2Voltage; }
            set
            {
                _aO2Voltage = value;
                OnPropertyChanged("AO2Voltage");
            }
        }

        public double AI1RevPerMin
        {
            get { return _aI1RevPerMin; }
            set
            {
                _aI1RevPerMin = value;
                OnPropertyChanged("AI1RevPerMin");
            }
        }

        public double AI2RevPerMin
        {
            get { return _aI2RevPerMin; }
            set
            {
                _aI2RevPerMin = value;
                OnPropertyChanged("AI2RevPerMin");
            }
        }


        /// <summary>
        /// Binds the addresses before the timer starts, so the first tick has registered variables.
        /// The DispatcherTimer ticks run on the UI thread, which allows direct control access. The
        /// method always returns true.
        /// </summary>
        public bool Start()
        {
            BindVar();
            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Tick += OnTimerTick;
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();
            return true;
        }

        /// <summary>
        /// Unbinds, then stops and drops the timer. A repeated call only re-runs UnBindVar because
        /// the timer is already null.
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
        /// The empty catch swallows any exception, so a failure in an early step, such as a missing
        /// resource in UpdateControlModeUi, skips the rest of that tick. The next tick 500 ms later
        /// tries again.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (_pageView != null)
                {
                    UpdateControlModeUi();
                    UpdateAIAO();
                    // Each counter is read by its decimal string key and shown as raw double text;
                    // dVar is reused for the second counter below.
                    double dVar = _pageView.GetVariableValue(SpeedCalcCountAddr.ToString());
                    SpeedCalc.Text = dVar.ToString();

                    // Only the DI info is checked, yet the DO controls are refreshed inside the
                    // same block.
                    if (_varInfoDiFunc != null)
                    {
                        controlDI1.UpdtateStatus();
                        controlDI2.UpdtateStatus();
                        controlDI3.UpdtateStatus();
                        controlDI4.UpdtateStatus();
                        controlDI5.UpdtateStatus();
                        controlDI6.UpdtateStatus();
                        controlDI7.UpdtateStatus();
                        controlDI8.UpdtateStatus();
                        controlDI9.UpdtateStatus();

                        controlDO1.UpdtateStatus();
                        controlDO2.UpdtateStatus();
                        controlDO3.UpdtateStatus();
                        controlDO4.UpdtateStatus();
                        controlDO5.UpdtateStatus();
                    }
                    dVar = _pageView.GetVariableValue(AbsolutePosCalcCountAddr.ToString());
                    FrequencyDivisionCalc.Text = dVar.ToString();
                }
            }
            catch
            {
            }
        }

       

        #region PropertyChangedEventHandler

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local before the null check, so an unsubscribe between the
            // check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Asks for confirmation in a modal Windows Forms box. Anything but OK rolls back: ForceDI
        /// is unchecked, StopForce is checked, and StopForceIO resets the registers. On OK it
        /// writes the Input mode and enables forcing only on the DI controls, so only one group can
        /// force at a time.
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show((string)System.Windows.Application.Current.FindResource("DITip"),
                (string)System.Windows.Application.Current.FindResource("DITitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                ForceDI.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }
            if (_pageView != null)
            {
                _pageView.WriteVal(VariableAddress.PP_Dido_Mode, (double)IODebuggingMode.Input);
            }
            EnableForceDI(true);
            EnableForceDO(false);
        }
        /// <summary>
        /// Mirrors ForceDI_Checked with the roles swapped: a rejected box rolls back through
        /// StopForceIO, and OK writes the Output mode and enables forcing only on the DO controls.
        /// </summary>
        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
          
            if (MessageBox.Show((string)System.Windows.Application.Current.FindResource("DITip"),
                (string)System.Windows.Application.Current.FindResource("DITitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                ForceDO.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }
             
            if (_pageView != null)
            {
                _pageView.WriteVal(VariableAddress.PP_Dido_Mode, (double)IODebuggingMode.Output);
            }
            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// Writes three registers: PP_Dido_Mode to Default, PP_Dido_Valid to 0x1FF (511, the low
        /// nine bits set, the same value the 620F view writes) and PP_Dido_InactiveMask to 0. It
        /// then resets every toggle and disables forcing on both groups; this UI part runs even
        /// without a PageView.
        /// </summary>
        private void StopForceIO()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal(VariableAddress.PP_Dido_Mode, (double)IODebuggingMode.Default);
                _pageView.WriteVal(VariableAddress.PP_Dido_Valid, 0x1FF);
                _pageView.WriteVal(VariableAddress.PP_Dido_InactiveMask, 0);
            }
            ResetDIToggle();
            ResetDOToggle();
            EnableForceDI(false);
            EnableForceDO(false);
        }

        /// <summary>
        /// Choosing StopForce runs the same reset that a rejected force confirmation runs.
        /// </summary>
        private void StopForce_Checked(object sender, RoutedEventArgs e)
        {
            StopForceIO();
        }

        private void ResetDIToggle()
        {
            // Calls RestToggle on each of the nine DI controls.
            controlDI1.RestToggle();
            controlDI2.RestToggle();
            controlDI3.RestToggle();
            controlDI4.RestToggle();
            controlDI5.RestToggle();
            controlDI6.RestToggle();
            controlDI7.RestToggle();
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

        private void EnableForceDI(bool bEnable)
        {
            // Sets IsEnableForce on all nine DI controls together; the force handlers and
            // StopForceIO call this.
            controlDI1.IsEnableForce = bEnable;
            controlDI2.IsEnableForce = bEnable;
            controlDI3.IsEnableForce = bEnable;
            controlDI4.IsEnableForce = bEnable;
            controlDI5.IsEnableForce = bEnable;
            controlDI6.IsEnableForce = bEnable;
            controlDI7.IsEnableForce = bEnable;
            controlDI8.IsEnableForce = bEnable;
            controlDI9.IsEnableForce = bEnable;
        }

        private void EnableForceDO(bool bEnable)
        {
            // Sets IsEnableForce on the five DO controls together.
            controlDO1.IsEnableForce = bEnable;
            controlDO2.IsEnableForce = bEnable;
            controlDO3.IsEnableForce = bEnable;
            controlDO4.IsEnableForce = bEnable;
            controlDO5.IsEnableForce = bEnable;
        }
    }
}
