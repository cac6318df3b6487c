/*
 * Backs a settings page with four numeric MDI fields, a brake switch and four stop-mode choices.
 * The constructor loads each stop-mode parameter from the base page by its address, exposes that
 * parameter's items as an option list and picks a starting item. Applying passes the brake flag to
 * the base page and sends the chosen stop modes as the stop-mode step.
 */
using System.Windows.Input;
using System.Collections.ObjectModel;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel
{
    class MDISettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Each option list is its stop mode parameter's own items, opening on the value an earlier
        /// step set, else the drive's. Without a base page the lists stay empty.
        /// </summary>
        public MDISettingViewModel(BasePage basePage)
        {
            // Kept so OnApply can tell whether there is a base page to report to.
            _basePage = basePage;
            if (basePage != null)
            {
                // Each of the four blocks follows the same order: fetch the info, set its address,
                // publish its items, then pick the starting item from those items.
                _varInfoServoOff = basePage.GetVarInfo(ServoOffAddr);
                _varInfoServoOff.Addr = ServoOffAddr;
                // The option list is the info's own item collection, so the view and the info
                // refer to the same items.
                VarInfoServoOffIterms = _varInfoServoOff.Items;
                ServoOffMode = basePage.GetSelectValue(VarInfoServoOffIterms, ServoOffAddr);

                _varInfoFaultNo1 = basePage.GetVarInfo(FaultNo1Addr);
                _varInfoFaultNo1.Addr = FaultNo1Addr;
                VarInfoFaultNo1Iterms = _varInfoFaultNo1.Items;
                Fault1Mode = basePage.GetSelectValue(VarInfoFaultNo1Iterms, FaultNo1Addr);

                _varInfoFaultNo2 = basePage.GetVarInfo(FaultNo2Addr);
                _varInfoFaultNo2.Addr = FaultNo2Addr;
                VarInfoFaultNo2Iterms = _varInfoFaultNo2.Items;
                Fault2Mode = basePage.GetSelectValue(VarInfoFaultNo2Iterms, FaultNo2Addr);

                _varInfoBeyond = basePage.GetVarInfo(BeyondAddr);
                _varInfoBeyond.Addr = BeyondAddr;
                VarInfoBeyondIterms = _varInfoBeyond.Items;
                BeyondMode = basePage.GetSelectValue(VarInfoBeyondIterms, BeyondAddr);
            }
        }

        #region 属性
        public int MDIPostion
        {
            get { return _mdiPostion; }
            set
            {
                // The four MDI values notify only on a real change, and each starts at 0.
                if (value != _mdiPostion)
                {
                    _mdiPostion = value;
                    OnPropertyChanged("MDIPostion");
                }
            }
        }

        public int MDISpeed
        {
            get { return _mdiSpeed; }
            set
            {
                if (value != _mdiSpeed)
                {
                    _mdiSpeed = value;
                    OnPropertyChanged("MDISpeed");
                }
            }
        }

        public int MDISpeedAcc
        {
            get { return _mdiSpeedAcc; }
            set
            {
                if (value != _mdiSpeedAcc)
                {
                    _mdiSpeedAcc = value;
                    OnPropertyChanged("MDISpeedAcc");
                }
            }
        }

        public int MDISpeedDec
        {
            get { return _mdiSpeedDec; }
            set
            {
                if (value != _mdiSpeedDec)
                {
                    _mdiSpeedDec = value;
                    OnPropertyChanged("MDISpeedDec");
                }
            }
        }

        public Collection<VariableItem_Iner> VarInfoServoOffIterms
        {
            get { return _varInfoServoOffIterms; }
            set
            {
                // The option lists and the four choices notify on every set, even when the value
                // is unchanged.
                _varInfoServoOffIterms = value;
                OnPropertyChanged("VarInfoServoOffIterms");
            }
        }
        public Collection<VariableItem_Iner> VarInfoFaultNo2Iterms
        {
            get { return _varInfoFaultNo2Iterms; }
            set
            {
                _varInfoFaultNo2Iterms = value;
                OnPropertyChanged("VarInfoFaultNo2Iterms");
            }
        }
        public Collection<VariableItem_Iner> VarInfoBeyondIterms
        {
            get { return _varInfoBeyondIterms; }
            set
            {
                _varInfoBeyondIterms = value;
                OnPropertyChanged("VarInfoBeyondIterms");
            }
        }
        public Collection<VariableItem_Iner> VarInfoFaultNo1Iterms
        {
            get { return _varInfoFaultNo1Iterms; }
            set
            {
                _varInfoFaultNo1Iterms = value;
                OnPropertyChanged("VarInfoFaultNo1Iterms");
            }
        }
        public VariableItem_Iner ServoOffMode
        {
            get { return _servoOffMode; } set
            { _servoOffMode = value;
            OnPropertyChanged("ServoOffMode");
            }
        }
        public VariableItem_Iner Fault2Mode
        {
            get { return _fault2Mode; }
            set { _fault2Mode = value;
            OnPropertyChanged("Fault2Mode");
            }
        }
        public VariableItem_Iner BeyondMode
        {
            get { return _beyondMode; }
            set
            {
                _beyondMode = value;
                OnPropertyChanged("BeyondMode");
            }
        }
        public VariableItem_Iner Fault1Mode
        {
            get { return _fault1Mode; }
            set
            {
                _fault1Mode = value;
                OnPropertyChanged("Fault1Mode");
            }
        }

        private VariableInfo_Iner _varInfoDO3Func = new VariableInfo_Iner();
       

        public ICommand ApplyCommand
        {
            get
            {
                // Built on first read and reused; running it calls OnApply.
                if (_applyCommand == null)
                    _applyCommand = new Command.RelayCommand(() => OnApply());
                return _applyCommand;
            }
        }
        #endregion 属性
        public bool IsUseBrake
        {
            get { return _isUseBrake; }
            set
            {
                // Notifies on every set; the value reaches the base page only when OnApply runs.
                _isUseBrake = value;
                OnPropertyChanged("IsUseBrake");
            }
        }
        /// <summary>
        /// Does nothing when the page was built without a base page. The brake choice goes to the
        /// base page for the DI/DO step, and the chosen stop modes to the host as the stop step; a
        /// list without a choice is left out.
        /// </summary>
        public void OnApply()
        {
            if (_basePage != null)
            {
                //发布消息
                _basePage.IsUseBrake = IsUseBrake;

                // The brake flag is already set on the base page at this point, and entries go in
                // a fixed order: servo off, fault 1, fault 2, beyond. With only servo off and
                // beyond chosen, the collection holds those two.
                Collection<VariableInfo_Iner> vars = new Collection<VariableInfo_Iner>();
                AddChoice(vars, _varInfoServoOff, ServoOffMode);
                AddChoice(vars, _varInfoFaultNo1, Fault1Mode);
                AddChoice(vars, _varInfoFaultNo2, Fault2Mode);
                AddChoice(vars, _varInfoBeyond, BeyondMode);

                // The collection may be empty when no list has a choice, and it is still sent.
                _basePage.OnNotifyApplyed(StepType.Step_StopModeSetting, vars);
            }

        }

        /// <summary>
        /// Writes the chosen item's value into the info object itself before adding it, so the same
        /// object is reused on each apply and holds the latest choice; a null choice leaves the
        /// info unchanged.
        /// </summary>
        private static void AddChoice(Collection<VariableInfo_Iner> vars, VariableInfo_Iner varInfo, VariableItem_Iner choice)
        {
            if (choice != null)
            {
                varInfo.CurentVal = choice.ItemVal;
                vars.Add(varInfo);
            }
        }

        #region 私有变量
        int _mdiPostion;
        int _mdiSpeed;
        int _mdiSpeedAcc;
        int _mdiSpeedDec;

        Collection<VariableItem_Iner> _varInfoServoOffIterms;
        Collection<VariableItem_Iner> _varInfoFaultNo2Iterms;
        Collection<VariableItem_Iner> _varInfoBeyondIterms;
        Collection<VariableItem_Iner> _varInfoFaultNo1Iterms;

        VariableItem_Iner _servoOffMode;
        VariableItem_Iner _fault2Mode;
        VariableItem_Iner _beyondMode;
        VariableItem_Iner _fault1Mode;

        private Command.RelayCommand _applyCommand;
        private bool _isUseBrake;

        // The stop mode parameters: no file gives these addresses.
        readonly int ServoOffAddr = 517;
        /// <summary>
        /// The addresses do not follow the order of the names: fault 2 is 518 and fault 1 is 520.
        /// </summary>
        readonly int FaultNo2Addr = 518;
        readonly int BeyondAddr = 519;
        readonly int FaultNo1Addr = 520;
        /// <summary>
        /// Replaced in the constructor by the base page's infos; without a base page, OnApply
        /// returns before reading them.
        /// </summary>
        VariableInfo_Iner _varInfoServoOff = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoFaultNo1 = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoFaultNo2 = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoBeyond = new VariableInfo_Iner();
        #endregion
    }
}
