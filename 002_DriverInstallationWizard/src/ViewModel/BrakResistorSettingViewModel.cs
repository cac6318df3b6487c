using System.Windows.Input;
using System.Collections.ObjectModel;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel
{
    /// <summary>
    /// Braking resistor step: the choice of the resistor setting parameter at BrakResistorAddr,
    /// handed to the host as Step_BrakingResistorSetting on Apply.
    /// </summary>
    class BrakResistorSettingViewModel : ViewModelBase
    {
        // No file gives this address.
        readonly int BrakResistorAddr = 537;
        private VariableInfo_Iner _varInfoBrakResistor = new VariableInfo_Iner();
        private Collection<VariableItem_Iner> _varInfoBrakResistorIterms;
        private VariableItem_Iner _brakResistorMode;
        private Command.RelayCommand _applyCommand;

        /// <summary>
        /// Opens on the value an earlier step set, else the drive's. Without a base page the list
        /// stays empty.
        /// </summary>
        public BrakResistorSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (basePage != null)
            {
                _varInfoBrakResistor = basePage.GetVarInfo(BrakResistorAddr);
                _varInfoBrakResistor.Addr = BrakResistorAddr;
                VarInfoBrakResistorIterms = _varInfoBrakResistor.Items;
                BrakResistorMode = basePage.GetSelectValue(VarInfoBrakResistorIterms, BrakResistorAddr);
            }
        }

        #region 属性
        public Collection<VariableItem_Iner> VarInfoBrakResistorIterms
        {
            get { return _varInfoBrakResistorIterms; }
            set
            {
                _varInfoBrakResistorIterms = value;
                OnPropertyChanged("VarInfoBrakResistorIterms");
            }
        }

        public VariableItem_Iner BrakResistorMode
        {
            get { return _brakResistorMode; }
            set
            {
                _brakResistorMode = value;
                OnPropertyChanged("BrakResistorMode");
            }
        }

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

        /// <summary>
        /// Does nothing without a base page; without a choice the step is applied empty.
        /// </summary>
        public void OnApply()
        {
            if (_basePage != null)
            {
                Collection<VariableInfo_Iner> vars = new Collection<VariableInfo_Iner>();
                if (BrakResistorMode != null)
                {
                    _varInfoBrakResistor.CurentVal = BrakResistorMode.ItemVal;
                    vars.Add(_varInfoBrakResistor);
                }
                _basePage.OnNotifyApplyed(StepType.Step_BrakingResistorSetting, vars);
            }
        }
    }
}
