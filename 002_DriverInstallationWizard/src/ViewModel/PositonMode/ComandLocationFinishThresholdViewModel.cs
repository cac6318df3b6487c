using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Last page of every position wizard: the positioning completion threshold at ThresholdAddr,
    /// in encoder units, shown also in command units through the gear rate stored on the base
    /// page.
    /// </summary>
    class ComandLocationFinishThresholdViewModel : ViewModelWizardBase
    {
        private int _threshold;
        private double _gearRate;

        // The address its page reads in ComandLocationFinishThreshold.xaml.cs.
        readonly int ThresholdAddr = 1301;
        private VariableInfo_Iner _varInfoThreshold = new VariableInfo_Iner();

        public ComandLocationFinishThresholdViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (basePage != null)
            {
                _varInfoThreshold = basePage.GetVarInfo(ThresholdAddr);
                _varInfoThreshold.Addr = ThresholdAddr;
            }
            Reload();
        }

        /// <summary>
        /// 定位完成阈值 (编码器单位)
        /// </summary>
        public int Threshold
        {
            get { return _threshold; }
            set
            {
                _threshold = value;
                OnPropertyChanged("Threshold");
                OnPropertyChanged("CommandUnitThreshold");
            }
        }

        /// <summary>
        /// Encoder units per command unit, as the earlier gear ratio page left it on the base page.
        /// </summary>
        public double GearRate
        {
            get { return _gearRate; }
            private set
            {
                _gearRate = value;
                OnPropertyChanged("GearRate");
                OnPropertyChanged("CommandUnitThreshold");
            }
        }

        /// <summary>
        /// The threshold in command units; 0 while no gear rate is known.
        /// </summary>
        public double CommandUnitThreshold
        {
            get { return GearRate > 0 ? Threshold / GearRate : 0; }
        }

        /// <summary>
        /// Takes the gear rate just stored on the base page and the threshold an earlier step set,
        /// else the drive's. The wizards call it each time this page becomes current.
        /// </summary>
        public void Reload()
        {
            if (_basePage != null)
            {
                GearRate = _basePage.GearRate;
                Threshold = (int)_basePage.ValueOfSettingVar(ThresholdAddr);
            }
        }

        /// <summary>
        /// Always valid; SettingVars holds only the threshold.
        /// </summary>
        public override bool IsValid()
        {
            SettingVars.Clear();
            _varInfoThreshold.CurentVal = Threshold;
            SettingVars.Add(_varInfoThreshold);
            return true;
        }
    }
}
