using System.Windows.Input;
using System.Collections.ObjectModel;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel
{
    /// <summary>
    /// Holds the MDI target values and the four fault and stop mode choices shown on the MDI page.
    /// </summary>
    class MDISettingViewModel : ViewModelBase
    {
        public MDISettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
        }

        #region 属性
        /// <summary>
        /// These four numeric setters notify only on a real change, so a binding writing back the
        /// same value causes no refresh.
        /// </summary>
        public int MDIPostion
        {
            get { return _mdiPostion; }
            set
            {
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

        /// <summary>
        /// The option lists and selected items below always notify, even when the same reference is
        /// assigned again.
        /// </summary>
        public Collection<VariableItem_Iner> VarInfoServoOffIterms
        {
            get { return _varInfoServoOffIterms; }
            set
            {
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
       

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand ApplyCommand
        {
            get
            {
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
                _isUseBrake = value;
                OnPropertyChanged("IsUseBrake");
            }
        }
        /// <summary>
        /// Does nothing when the page was built without a base page. The step tag tells the host
        /// which wizard step the values come from.
        /// </summary>
        public void OnApply()
        {
            if (_basePage != null)
            {
                //发布消息

                Collection<VariableInfo_Iner> vars = new Collection<VariableInfo_Iner>();

                _basePage.OnNotifyApplyed(StepType.Step_MDISetting, vars);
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
        #endregion
    }
}
