using System.Windows;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// 单圈脉冲数直接设定: the command pulses per motor turn, written to the parameter at
    /// PulseCountAddr instead of an electronic gear ratio.
    /// </summary>
    class SingleCyclePulseCountSettingViewModel : ViewModelWizardBase
    {
        private int _pulseCountPerCycle;

        // No file gives this address.
        readonly int PulseCountAddr = 1282;
        private VariableInfo_Iner _varInfoPulseCount = new VariableInfo_Iner();

        public SingleCyclePulseCountSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (basePage != null)
            {
                _varInfoPulseCount = basePage.GetVarInfo(PulseCountAddr);
                _varInfoPulseCount.Addr = PulseCountAddr;
                PulseCountPerCycle = (int)basePage.ValueOfSettingVar(PulseCountAddr);
            }
        }

        /// <summary>
        /// 电机每旋转一圈的指令脉冲数
        /// </summary>
        public int PulseCountPerCycle
        {
            get { return _pulseCountPerCycle; }
            set
            {
                _pulseCountPerCycle = value;
                OnPropertyChanged("PulseCountPerCycle");
            }
        }

        /// <summary>
        /// The parameter's own range, bounds included; out of range shows the bounds and queues
        /// nothing.
        /// </summary>
        public override bool IsValid()
        {
            int minValue = (int)_varInfoPulseCount.MinVal;
            int maxValue = (int)_varInfoPulseCount.MaxVal;
            if (PulseCountPerCycle < minValue || PulseCountPerCycle > maxValue)
            {
                string tip = string.Format((string)Application.Current.FindResource("MotorPulseBound"), minValue, maxValue);
                System.Windows.Forms.MessageBox.Show(tip);
                return false;
            }

            SettingVars.Clear();
            _varInfoPulseCount.CurentVal = PulseCountPerCycle;
            SettingVars.Add(_varInfoPulseCount);
            return true;
        }
    }
}
