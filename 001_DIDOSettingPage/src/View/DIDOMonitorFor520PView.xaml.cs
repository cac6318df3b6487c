/*
 * Shows a live monitor of eight digital inputs and five digital outputs and lets the user force
 * either group. Loading resolves the enclosing PageView, fetches two variable descriptors,
 * configures each channel control with its labels, addresses and bit offset, and then starts
 * polling. Start registers every address with the enclosing DidoManageControl, and a 500 ms
 * dispatcher timer then asks each control to refresh itself. Forcing writes a mode value of 0, 1
 * or 2 to address 3345 through the PageView. Unloading, or the window being destroyed, unregisters
 * the addresses and stops the timer, and destroying the window also writes mode 0.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using System.Windows.Forms;
namespace DIDOSettingPage.View
{
    public partial class DIDOMonitorFor520PView : UserControlDisposeBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public DIDOMonitorFor520PView()
        {
            InitializeComponent();
            // Setup waits for Loaded because the visual-parent lookups in OnLoad and BindVar only
            // find ancestors once the control is in the tree.
            Loaded += OnLoad;
            // Each unload undoes the bindings and timer made by the Loaded handler, so a reload
            // starts from a clean state.
            Unloaded += (args, sender) =>
            {
                Stop();
            };
        }

        /// <summary>
        /// These two status addresses are shared by all channels of each group, and each control
        /// reads its own bit at its Offset.
        /// </summary>
        private int DIStatusAddr = 2819;
        private int DOStatusAddr = 2821;
        private VariableInfo_Iner _varInfoDiFunc;
        private VariableInfo_Iner _varInfoDoFunc;
        /// <summary>
        /// This is null whenever polling is stopped, and Stop uses that to skip the timer teardown.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// This stays null if no PageView ancestor exists; every write and each timer refresh
        /// checks for that and then does nothing.
        /// </summary>
        private PageView _pageView;

        private void OnLoad(Object sender, RoutedEventArgs e)
        {
            // The XAML bindings resolve against this view's own properties.
            DataContext = this;
            _pageView = Helper.FindVisualParent<PageView>(this);
            if (_pageView != null)
            {
                // If no PageView is found, both descriptors stay null, and InitUI passes null into
                // every channel control.
                _varInfoDiFunc = _pageView.GetVariableInfo((770).ToString());
                _varInfoDoFunc = _pageView.GetVariableInfo((1024).ToString());
            }

            // InitUI must run after the lookups above, because SetMsg receives the descriptors
            // they fill.
            InitUI();
            Start();
        }

        /// <summary>
        /// Registers the shared status addresses and every channel address with the enclosing
        /// DidoManageControl, presumably so their values are kept current for the controls to read.
        /// Without that ancestor nothing is registered.
        /// </summary>
        private void BindVar()
        {
            DidoManageControl dido = Helper.FindVisualParent<DidoManageControl>(this);
            if (dido != null)
            {
                dido.AddBindVar(DIStatusAddr.ToString());
                dido.AddBindVar(DOStatusAddr.ToString());

                dido.AddBindVar((770).ToString());
                dido.AddBindVar((772).ToString());
                dido.AddBindVar((774).ToString());
                dido.AddBindVar((776).ToString());
                dido.AddBindVar((778).ToString());

                dido.AddBindVar((784).ToString());
                dido.AddBindVar((786).ToString());
                dido.AddBindVar((780).ToString());
         

                dido.AddBindVar((1024).ToString());
                dido.AddBindVar((1026).ToString());
                dido.AddBindVar((1028).ToString());
                dido.AddBindVar((1030).ToString());
                dido.AddBindVar((1032).ToString());
            }
        }

        /// <summary>
        /// Mirrors BindVar address for address; any address added there must also be removed here.
        /// </summary>
        private void UnBindVar()
        {
            DidoManageControl dido = Helper.FindVisualParent<DidoManageControl>(this);
            if (dido != null)
            {
                dido.RemoveVar(DIStatusAddr.ToString());
                dido.RemoveVar(DOStatusAddr.ToString());

                dido.RemoveVar((770).ToString());
                dido.RemoveVar((772).ToString());
                dido.RemoveVar((774).ToString());
                dido.RemoveVar((776).ToString());
                dido.RemoveVar((778).ToString());

                dido.RemoveVar((784).ToString());
                dido.RemoveVar((786).ToString());
                dido.RemoveVar((780).ToString());

                dido.RemoveVar((1024).ToString());
                dido.RemoveVar((1026).ToString());
                dido.RemoveVar((1028).ToString());
                dido.RemoveVar((1030).ToString());
                dido.RemoveVar((1032).ToString());
            }
        }

        /// <summary>
        /// Writes mode 0 before stopping, so the window is not left in a forced mode when it
        /// closes.
        /// </summary>
        public override void OnDestroyWindow()
        {
            if (_pageView != null)
            {
                _pageView.WriteVal(3345, 0);
            }
            Stop();
        }

        /// <summary>
        /// The input controls all share status address 2819 and value address 3346, and the output
        /// controls share 2821 and 3347. Each control differs only in its own address and bit
        /// offset.
        /// </summary>
        private void InitUI()
        {        
            controlDI1.SetName("DI1 9");
            controlDI2.SetName("DI2 10");
            controlDI3.SetName("DI3 34");
            controlDI4.SetName("DI4 8");
            controlDI5.SetName("DI5 33");
            controlDI6.SetName("DI6 32");
            controlDI8.SetName("DI8 30");
            controlDI9.SetName("DI9 12");
            controlDI1.SetMsg((770), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI2.SetMsg((772), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI3.SetMsg((774), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI4.SetMsg((776), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI5.SetMsg((778), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI6.SetMsg((780), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI8.SetMsg((784), DIStatusAddr, 3346, _varInfoDiFunc);
            controlDI9.SetMsg((786), DIStatusAddr, 3346, _varInfoDiFunc);
            // Offsets 0 to 5, 7 and 8 are used, so no input control sits at offset 6.
            controlDI1.Offset = 0;
            controlDI2.Offset = 1;
            controlDI3.Offset = 2;
            controlDI4.Offset = 3;
            controlDI5.Offset = 4;
            controlDI6.Offset = 5;
            controlDI8.Offset = 7;
            controlDI9.Offset = 8;
            // Every channel in both groups is set to treat a low level as active.
            controlDI1.IsLowValid = true;
            controlDI2.IsLowValid = true;
            controlDI3.IsLowValid = true;
            controlDI4.IsLowValid = true;
            controlDI5.IsLowValid = true;
            controlDI6.IsLowValid = true;
            controlDI8.IsLowValid = true;
            controlDI9.IsLowValid = true;

            controlDO1.SetName("7 DO1+", "6 DO1-");
            controlDO2.SetName("5 DO2+", "4 DO2-");
            controlDO3.SetName("3 DO3+", "2 DO3-");
            controlDO4.SetName("1 DO4+", "26 DO4-");
            controlDO5.SetName("28 DO5+", "27 DO5-");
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
            // The output descriptor is used here, while the inputs above use the input descriptor.
            controlDO1.SetMsg((1024), DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO2.SetMsg((1026), DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO3.SetMsg((1028), DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO4.SetMsg((1030), DOStatusAddr, 3347, _varInfoDoFunc);
            controlDO5.SetMsg((1032), DOStatusAddr, 3347, _varInfoDoFunc);
        }

        /// <summary>
        /// Always returns true. A repeated call without Stop replaces _timer, but the earlier timer
        /// has already been started.
        /// </summary>
        public bool Start()
        {
            BindVar();
            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerTick;
            // With 0 days, hours and seconds and 500 ms, the timer ticks twice per second.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();
            return true;
        }

        public void Stop()
        {
            // This runs even if Start never ran; UnBindVar only needs the DidoManageControl
            // ancestor.
            UnBindVar();
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
        }


        /// <summary>
        /// Runs on the UI thread because it uses a DispatcherTimer. Any exception thrown during a
        /// refresh is swallowed, so one failing control does not stop later ticks.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                // Only the input descriptor is checked, yet the output controls are refreshed
                // under the same guard.
                if (null != _pageView && null != _varInfoDiFunc)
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
                    controlDO4.UpdtateStatus();
                    controlDO5.UpdtateStatus();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Asks for confirmation first. OK switches to input forcing and Cancel, or closing the
        /// box, falls back to the stopped state.
        /// </summary>
        private void ForceDI_Checked(object sender, RoutedEventArgs e)
        {
            // FindResource throws if a key is missing. That exception would leave this handler
            // before any write.
            if (DialogResult.OK != System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DITip"), (string)System.Windows.Application.Current.FindResource("DITitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                // The explicit StopForceIO call afterwards still resets everything even when
                // StopForce was already checked. In that case setting IsChecked to true again
                // raises no Checked event.
                ForceDI.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }
            // Mode 1 means input forcing. The force toggles are enabled even when no PageView
            // exists and nothing was written.
            if (_pageView != null)
            {
              _pageView.WriteVal(3345, 1);
            }
            // Only one group can be forced at a time, so the other group is disabled.
            EnableForceDI(true);
            EnableForceDO(false);
        }

        /// <summary>
        /// Same flow as ForceDI_Checked, but writes mode 2 and enables only the output group.
        /// </summary>
        private void ForceDO_Checked(object sender, RoutedEventArgs e)
        {
            if (DialogResult.OK != System.Windows.Forms.MessageBox.Show((string)System.Windows.Application.Current.FindResource("DOTip"), (string)System.Windows.Application.Current.FindResource("DOTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                ForceDO.IsChecked = false;
                StopForce.IsChecked = true;
                StopForceIO();
                return;
            }
            if (_pageView != null)
            {
              _pageView.WriteVal(3345, 2);
            }
            EnableForceDI(false);
            EnableForceDO(true);
        }

        /// <summary>
        /// Writes mode 0 and then resets both forcing value addresses: 3346 to 511 and 3347 to 0.
        /// After that, all toggles are reset and forcing is disabled in both groups.
        /// </summary>
        private void StopForceIO()
        {
            if (_pageView != null)
            {
               _pageView.WriteVal(3345, 0);
              _pageView.WriteVal(3346, 511);
              _pageView.WriteVal(3347, 0);
            }
            // Toggles are reset in the UI even when no PageView exists and no write took place.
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
            controlDI6.RestToggle();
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
        /// Sets IsEnableForce on all eight input controls, which must stay in step with the
        /// controls configured in InitUI.
        /// </summary>
        private void EnableForceDI(bool bEnable)
        {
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
        /// Sets IsEnableForce on all five output controls.
        /// </summary>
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
