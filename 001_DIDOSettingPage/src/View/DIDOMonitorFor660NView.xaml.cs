/*
 * Shows live status for five DI and three DO child controls and lets the user choose between
 * forcing inputs, forcing outputs or no forcing. On Loaded it finds the enclosing PageView, reads
 * two variable infos and configures the child controls. Start then binds the watched addresses to
 * the enclosing DidoManageControl and starts a 500 ms timer that refreshes each control. Stop, run
 * on Unloaded and from OnDestroyWindow, unbinds the addresses and drops the timer. The mode
 * handlers write 1, 2 or 0 to address 0x0D11 through PageView.WriteVal.
 */
using System;

using System.Windows.Controls;
using System.Windows;

using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.ComponentModel;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// Interaction logic for DIDOMonitorFor660NView.xaml
    /// </summary>
    public partial class DIDOMonitorFor660NView:
        InoFunctionDiagramControl.View.UserControlDisposeBase, INotifyPropertyChanged
    {
        /// <summary>
        /// These status addresses are shared by all DI controls and all DO controls. They become
        /// keys through int.ToString, so 0x0B03 turns into the decimal string "2819", not a hex
        /// string.
        /// </summary>
        private int DIStatusAddr = 0x0B03;
        private int DOStatusAddr = 0x0B05;
        /// <summary>
        /// Both variable infos are looked up on Loaded and stay null when no PageView ancestor is
        /// found. A null DI info keeps the timer from updating any control.
        /// </summary>
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDiFunc;
        private InoFunctionDiagramControl.Interface.VariableInfo_Iner _varInfoDoFunc;
        private System.Windows.Threading.DispatcherTimer _timer;
        /// <summary>
        /// This is the enclosing page, used for lookups and writes; every write is skipped while it
        /// is null.
        /// </summary>
        private InoFunctionDiagramControl.View.PageView _pageView;
        public DIDOMonitorFor660NView()
        {
            InitializeComponent();

            this.Loaded += OnLoad;
            // Leaving the visual tree unbinds the addresses and stops the timer, so polling does
            // not go on for a control that is no longer shown.
            this.Unloaded += delegate(object sender, RoutedEventArgs args)
            {
                Stop();
            };
        }

        /// <summary>
        /// The lookups happen here because ancestors are only reachable once the control is in the
        /// tree. The variable infos must be read before InitUI, which hands them to SetMsg, and
        /// Start comes last.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Makes bindings in the XAML resolve against this control itself.
            this.DataContext = this;
            _pageView = Helper.FindVisualParent<InoFunctionDiagramControl.View.PageView>(this);
            if (_pageView != null)
            {
                this._varInfoDiFunc = _pageView.GetVariableInfo((0x0302).ToString());
                this._varInfoDoFunc = _pageView.GetVariableInfo((0x0400).ToString());
            }
            InitUI();
            Start();
        }

        /// <summary>
        /// Registers every watched address with the nearest DidoManageControl ancestor, using the
        /// same decimal keys; with no such ancestor nothing is bound. UnBindVar must remove exactly
        /// this set, so edit both lists together.
        /// </summary>
        private void BindVar()
        {
            DidoManageControl dido = Helper.FindVisualParent<DidoManageControl>(this);
            if (dido != null)
            {
                dido.AddBindVar(DIStatusAddr.ToString());
                dido.AddBindVar(DOStatusAddr.ToString());

                //DI func
                dido.AddBindVar((0x0302).ToString());
                dido.AddBindVar((0x0304).ToString());
                dido.AddBindVar((0x0306).ToString());
                dido.AddBindVar((0x0308).ToString());
                dido.AddBindVar((0x030A).ToString());

                dido.AddBindVar((0x0310).ToString());
                dido.AddBindVar((0x0312).ToString());

                //DO func
                dido.AddBindVar((0x0400).ToString());
                dido.AddBindVar((0x0402).ToString());
                dido.AddBindVar((0x0404).ToString());

                dido.AddBindVar((0x0406).ToString());
                dido.AddBindVar((0x0408).ToString());
            }
        }

        /// <summary>
        /// Mirrors BindVar by removing the same keys, and it does nothing when there is no
        /// DidoManageControl ancestor.
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl dido = Helper.FindVisualParent<DidoManageControl>(this);
            if (dido != null)
            {
                dido.RemoveVar(DIStatusAddr.ToString());
                dido.RemoveVar(DOStatusAddr.ToString());

                //DI func
                dido.RemoveVar((0x0302).ToString());
                dido.RemoveVar((0x0304).ToString());
                dido.RemoveVar((0x0306).ToString());
                dido.RemoveVar((0x0308).ToString());
                dido.RemoveVar((0x030A).ToString());

                dido.RemoveVar((0x0310).ToString());
                dido.RemoveVar((0x0312).ToString());

                //DO func
                dido.RemoveVar((0x0400).ToString());
                dido.RemoveVar((0x0402).ToString());
                dido.RemoveVar((0x0404).ToString());

                dido.RemoveVar((0x0406).ToString());
                dido.RemoveVar((0x0408).ToString());
            }
        }

        /// <summary>
        /// Writes 0 to 0x0D11, the same value StopForceIO writes, before stopping polling. The
        /// write is skipped when no PageView was found.
        /// </summary>
        public override void OnDestroyWindow()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal((0x0D11), 0);
            }

            Stop();
        }

        private void InitUI()
        {
            controlDI1.SetName("DI1 10");
            controlDI2.SetName("DI2 9");
            controlDI3.SetName("DI3 8");
            controlDI4.SetName("DI4 7");
            controlDI5.SetName("DI5 11");

            // Each DI control gets its own function address, the shared DI status address, 0x0D12
            // and the DI variable info. 0x0D12 is also the address that StopForceIO resets for the
            // DI side.
            controlDI1.SetMsg((0x0302), DIStatusAddr, (0x0D12), _varInfoDiFunc);
            controlDI2.SetMsg((0x0304), DIStatusAddr, (0x0D12), _varInfoDiFunc);
            controlDI3.SetMsg((0x0306), DIStatusAddr, (0x0D12), _varInfoDiFunc);
            controlDI4.SetMsg((0x0308), DIStatusAddr, (0x0D12), _varInfoDiFunc);
            controlDI5.SetMsg((0x030A), DIStatusAddr, (0x0D12), _varInfoDiFunc);

            // The five DI controls share one status address and are told apart by their Offset
            // values, 0 to 4.
            controlDI1.Offset = 0;
            controlDI2.Offset = 1;
            controlDI3.Offset = 2;
            controlDI4.Offset = 3;
            controlDI5.Offset = 4;

            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;

            controlDO1.SetName("1 DO1+", "6 DO1-");
            controlDO2.SetName("3 DO2+", "2 DO2-");
            controlDO3.SetName("5 DO3+", "4 DO3-");

            controlDO1.Offset = 0;
            controlDO2.Offset = 1;
            controlDO3.Offset = 2;

            controlDO1.IsLowValid = true;
            controlDO2.IsLowValid = true;
            controlDO3.IsLowValid = true;

            // The DO controls are set up like the DI ones, but with DOStatusAddr, 0x0D13 and the
            // DO variable info.
            controlDO1.SetMsg((0x0400), DOStatusAddr, (0x0D13), _varInfoDoFunc);
            controlDO2.SetMsg((0x0402), DOStatusAddr, (0x0D13), _varInfoDoFunc);
            controlDO3.SetMsg((0x0404), DOStatusAddr, (0x0D13), _varInfoDoFunc);
        }

        /// <summary>
        /// Binding comes first so the values are registered before the first tick. A
        /// DispatcherTimer ticks on the thread that created it, so the controls can be updated
        /// directly. The method always returns true.
        /// </summary>
        public bool Start()
        {
            BindVar();

            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Tick += OnTimerTick;
            // 500 ms gives two refreshes per second.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();

            return true;
        }

        /// <summary>
        /// The null check lets a later call skip the timer after an earlier call has already
        /// released it.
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

        private void OnTimerTick(object sender, EventArgs e)
        {
            // An exception from any control silently ends that tick's refresh, so the controls
            // after the failing one keep their old state until the next tick.
            try
            {
                // The refresh waits until both the PageView and the DI info are found; the DO info
                // is not checked here.
                if ((_pageView != null) && (_varInfoDiFunc != null))
                {
                    controlDI1.UpdtateStatus();
                    controlDI2.UpdtateStatus();
                    controlDI3.UpdtateStatus();
                    controlDI4.UpdtateStatus();
                    controlDI5.UpdtateStatus();

                    controlDO1.UpdtateStatus();
                    controlDO2.UpdtateStatus();
                    controlDO3.UpdtateStatus();
                }
            }
            catch
            {

            }
        }

        #region INotifyPropertyChanged 

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation in a WinForms message box whose texts come from application
            // resources. Any answer but OK moves the selection back to StopForce and clears all
            // forcing before returning.
            if (System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DITip"),
                                              (string)System.Windows.Application.Current.FindResource("DITitle"),
                                              System.Windows.Forms.MessageBoxButtons.OKCancel,
                                              System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                ForceDI.IsChecked = false;
                StopForce.IsChecked = true;

                StopForceIO();

                return;
            }

            if (_pageView != null)
            {
                // Mode 1 on 0x0D11 goes with enabling force on the DI controls only.
                _pageView.WriteVal((0x0D11), 1);
            }

            EnableForceDI(true);
            EnableForceDO(false);
        }

        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DOTip"),
                                              (string)System.Windows.Application.Current.FindResource("DOTitle"),
                                              System.Windows.Forms.MessageBoxButtons.OKCancel,
                                              System.Windows.Forms.MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
            {
                ForceDO.IsChecked = false;
                StopForce.IsChecked = true;

                StopForceIO();

                return;
            }

            if (_pageView != null)
            {
                // Mode 2 goes with forcing the DO controls only, and DI forcing is turned off.
                _pageView.WriteVal((0x0D11), 2);
            }

            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// Writes 0 to 0x0D11, 0x1FF to the DI address 0x0D12 and 0 to the DO address 0x0D13. It
        /// then resets every toggle and disables forcing on all eight controls; these UI steps run
        /// even without a PageView.
        /// </summary>
        private void StopForceIO()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal((0x0D11), 0);
                _pageView.WriteVal((0x0D12), 0x1FF);
                _pageView.WriteVal((0x0D13), 0x00);
            }

            ResetDIToggle();
            ResetDOToggle();

            EnableForceDI(false);
            EnableForceDO(false);
        }

        /// <summary>
        /// Choosing StopForce runs the same reset as a cancelled confirmation.
        /// </summary>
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
        }

        private void ResetDOToggle()
        {
            controlDO1.RestToggle();
            controlDO2.RestToggle();
            controlDO3.RestToggle();
        }

        private void EnableForceDI(bool bEnable)
        {
            controlDI1.IsEnableForce = bEnable;
            controlDI2.IsEnableForce = bEnable;
            controlDI3.IsEnableForce = bEnable;
            controlDI4.IsEnableForce = bEnable;
            controlDI5.IsEnableForce = bEnable;
        }

        private void EnableForceDO(bool bEnable)
        {
            controlDO1.IsEnableForce = bEnable;
            controlDO2.IsEnableForce = bEnable;
            controlDO3.IsEnableForce = bEnable;
        }
    }
}
