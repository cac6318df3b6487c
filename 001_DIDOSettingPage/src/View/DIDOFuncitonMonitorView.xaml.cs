/*
 * Shows the live on/off state of digital input and output functions. On load it builds one entry
 * per DI function and per DO function from the option lists at variables 770 and 1024. It then
 * registers six status-word addresses with the enclosing DidoManageControl and starts a 500 ms
 * timer. Each tick reads the status words, unpacks them into one flag per function code, and sets
 * each entry's IsOn from the flag at its code minus one. Stop runs on unload or when the window is
 * destroyed; it unregisters the addresses and drops the timer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using InoFunctionDiagramControl.Utility;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DIDOFuncitonMonitorView.xaml 的交互逻辑
    /// </summary>
    public partial class DIDOFuncitonMonitorView : UserControlDisposeBase
    {
        /// <summary>
        /// These are the default status-word addresses. OnLoad swaps all six for another block on
        /// certain product modules, and BindVar, the reads and UnBindVar all use whatever values
        /// are current.
        /// </summary>
        private int _diFuncAddr0 = 2905;//DI 监控功能码0～15 
        private int _diFuncAddr1 = 2906;//DI 监控功能码16～31
        private int _diFuncAddr2 = 2907;//DI 监控功能码32～47
        private int _diFuncAddr3 = 2908;//DI 监控功能码48～63
        private int _doFuncAddr0 = 12289;//DO监控功能码0～15
        private int _doFuncAddr1 = 12290;//DO监控功能码16～31
        Collection<DigitalFunction> _lstDiFuncionStatus = new Collection<DigitalFunction>();
        Collection<DigitalFunction> _lstDoFuncionStatus = new Collection<DigitalFunction>();
        /// <summary>
        /// Null whenever monitoring is stopped; Start creates a fresh timer each time it runs.
        /// </summary>
        System.Windows.Threading.DispatcherTimer _timer = null;
        PageView _pageView = null;

        public DIDOFuncitonMonitorView()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += new RoutedEventHandler(OnLoad);
            this.Unloaded += (sender, args) => { Stop(); };
        }

        void OnLoad(object sender, RoutedEventArgs e)
        {
            _pageView = Helper.FindVisualParent<PageView>(this);
            if (_pageView != null)
            {
                _lstDiFuncionStatus.Clear();
                _lstDoFuncionStatus.Clear();
                // Module IDs 269, 270, 273 and 274 use the second address block. This switch
                // happens before Start, so binding, reading and unbinding all use the same
                // addresses.
                if (_pageView.ProductModuleID == 269 || _pageView.ProductModuleID == 270 || _pageView.ProductModuleID == 273 || _pageView.ProductModuleID == 274)
                {
                    _diFuncAddr0 = 8026;//DI 监控功能码0～15 
                    _diFuncAddr1 = 8027;//DI 监控功能码16～31
                    _diFuncAddr2 = 8028;//DI 监控功能码32～47
                    _diFuncAddr3 = 8029;//DI 监控功能码48～63
                    _doFuncAddr0 = 8030;//DO监控功能码0～15
                    _doFuncAddr1 = 8031;//DO监控功能码16～31
                }
                // Item 0 of each option list is skipped, and every later item becomes one entry
                // whose CurVal is the function code used to pick its status flag. A list with one
                // item or none yields no entries.
                var varinfo = _pageView.GetVarInfo(770);
                int count = varinfo.Items.Count;
                if (count > 1)
                {
                    for (int i = 1; i < count; i++)
                    {
                        DigitalFunction obj = new DigitalFunction();
                        obj.FuncName = varinfo.Items[i].ItemName;
                        obj.CurVal = (int)varinfo.Items[i].ItemVal;
                        _lstDiFuncionStatus.Add(obj);
                    }
                }
                varinfo = _pageView.GetVarInfo(1024);
                count = varinfo.Items.Count;
                if (count > 1)
                {
                    for (int i = 1; i < varinfo.Items.Count; i++)
                    {
                        DigitalFunction obj = new DigitalFunction();
                        obj.FuncName = varinfo.Items[i].ItemName;
                        obj.CurVal = (int)varinfo.Items[i].ItemVal;
                        _lstDoFuncionStatus.Add(obj);
                    }
                }
                DIFuncStatus.ItemsSource = _lstDiFuncionStatus;
                DOFuncStatus.ItemsSource = _lstDoFuncionStatus;
                Start();
            }
        }

        void BindVar()
        {
            // With no DidoManageControl ancestor nothing is registered, but the timer still reads
            // the addresses.
            DidoManageControl parent = Helper.FindVisualParent<DidoManageControl>(this);
            if (parent != null)
            {
                parent.AddBindVar(_diFuncAddr0.ToString());
                parent.AddBindVar(_diFuncAddr1.ToString());
                parent.AddBindVar(_diFuncAddr2.ToString());
                parent.AddBindVar(_diFuncAddr3.ToString());
                parent.AddBindVar(_doFuncAddr0.ToString());
                parent.AddBindVar(_doFuncAddr1.ToString());
            }
        }

        void UnBindVar()
        {
            DidoManageControl parent = Helper.FindVisualParent<DidoManageControl>(this);
            if (parent != null)
            {
                parent.RemoveVar(_diFuncAddr0.ToString());
                parent.RemoveVar(_diFuncAddr1.ToString());
                parent.RemoveVar(_diFuncAddr2.ToString());
                parent.RemoveVar(_diFuncAddr3.ToString());
                parent.RemoveVar(_doFuncAddr0.ToString());
                parent.RemoveVar(_doFuncAddr1.ToString());
            }
        }

        /// <summary>
        /// Stop also runs from the Unloaded handler, so it can run twice; the null check stops the
        /// timer only once, while UnBindVar runs on every call.
        /// </summary>
        public override void OnDestroyWindow()
        {
            Stop();
        }

        public bool Start()
        {
            BindVar();
            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Tick += new EventHandler(OnTimerTick);
            // The timer fires every 500 ms. DispatcherTimer ticks on the UI thread, so the update
            // methods can touch the lists and controls directly.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Start();
            return true;
        }

        public void Stop()
        {
            UnBindVar();
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
        }

        void OnTimerTick(object sender, EventArgs e)
        {
            // Any exception during a read or an update ends that tick with no change shown, and
            // the next tick tries again.
            try
            {
                if (_pageView != null)
                {
                    UpdateDiFunctionStatus();
                    UpdateDoFunctionStatus();
                }
            }
            catch
            {
            }
        }

        void UpdateDiFunctionStatus()
        {
            ushort[] diStatus = new ushort[4];
            diStatus[0] = (ushort)_pageView.ReadVariableValue(_diFuncAddr0.ToString());
            diStatus[1] = (ushort)_pageView.ReadVariableValue(_diFuncAddr1.ToString());
            diStatus[2] = (ushort)_pageView.ReadVariableValue(_diFuncAddr2.ToString());
            diStatus[3] = (ushort)_pageView.ReadVariableValue(_diFuncAddr3.ToString());
            // Four 16-bit words give 64 flags, with bit j of word i going to flag i*16+j. For
            // example, word 0 = 0x0005 sets flags 0 and 2, so an entry with CurVal 3 reads flag 2
            // and turns on.
            byte[] allStatus = new byte[64];
            for (int i = 0; i < diStatus.Length; ++i)
            {
                int tempStatus = diStatus[i];
                for (int j = 0; j < 16; ++j)
                {
                    int index = i * 16 + j;
                    if (index < allStatus.Length)
                    {
                        allStatus[index] = (byte)((tempStatus >> j) & 1);
                    }
                }
            }
            for (int i = 0; i < _lstDiFuncionStatus.Count; ++i)
            {
                // Only the first 64 entries are updated. An entry with CurVal 0 or above 64 gives
                // an index out of range and keeps its previous IsOn.
                if (i < allStatus.Length)
                {
                    int index = _lstDiFuncionStatus[i].CurVal - 1;
                    if (index >= 0 && index < allStatus.Length)
                    {
                        bool s = allStatus[index] == 1 ? true : false;
                        _lstDiFuncionStatus[i].IsOn = s;
                    }
                }
            }
            // Clearing ItemsSource and setting it again makes the list rebuild its items, so the
            // new IsOn values appear on screen.
            DIFuncStatus.ItemsSource = null;
            DIFuncStatus.ItemsSource = _lstDiFuncionStatus;
        }

        void UpdateDoFunctionStatus()
        {
            // Uses the same unpacking as the DI path but with two words, so codes 1 to 32 map to
            // flags 0 to 31.
            ushort[] diStatus = new ushort[2];
            diStatus[0] = (ushort)_pageView.GetVariableValue(_doFuncAddr0.ToString());
            diStatus[1] = (ushort)_pageView.GetVariableValue(_doFuncAddr1.ToString());
            byte[] allStatus = new byte[32];
            for (int i = 0; i < diStatus.Length; ++i)
            {
                int tempStatus = diStatus[i];
                for (int j = 0; j < 16; ++j)
                {
                    int index = i * 16 + j;
                    if (index < allStatus.Length)
                    {
                        allStatus[index] = (byte)((tempStatus >> j) & 1);
                    }
                }
            }
            // Entries past the 32nd, and codes outside 1 to 32, are left unchanged.
            for (int i = 0; i < _lstDoFuncionStatus.Count; ++i)
            {
                if (i < allStatus.Length)
                {
                    int index = _lstDoFuncionStatus[i].CurVal - 1;
                    if (index >= 0 && index < allStatus.Length)
                    {
                        bool s = allStatus[index] == 1 ? true : false;
                        _lstDoFuncionStatus[i].IsOn = s;
                    }
                }
            }
            DOFuncStatus.ItemsSource = null;
            DOFuncStatus.ItemsSource = _lstDoFuncionStatus;
        }
    }
}
