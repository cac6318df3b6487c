using DriverInstallationWizard.Define;

namespace DriverInstallationWizard.ViewModel.DigtalSetting
{
    /// <summary>
    /// First page of the DI/DO wizard: chooses the hardware pane, the virtual pane or both. It
    /// sets no variables itself.
    /// </summary>
    class DigitalSettingModeViewModel : ViewModelWizardBase
    {
        private DiDoSettingMode _didoSettingModeSel = DiDoSettingMode.OnlyHardwareDido;

        #region Properties
        public DiDoSettingMode DidoSettingModeSel
        {
            get { return _didoSettingModeSel; }
            set
            {
                _didoSettingModeSel = value;
                OnPropertyChanged("DidoSettingModeSel");
                OnPropertyChanged("IsOnlyHardwareDido");
                OnPropertyChanged("IsOnlyVDido");
                OnPropertyChanged("IsBothHardwareAndVirtual");
            }
        }

        /// <summary>
        /// One flag per mode, for radio buttons; setting a flag to true selects its mode.
        /// </summary>
        public bool IsOnlyHardwareDido
        {
            get { return DidoSettingModeSel == DiDoSettingMode.OnlyHardwareDido; }
            set { if (value) DidoSettingModeSel = DiDoSettingMode.OnlyHardwareDido; }
        }

        public bool IsOnlyVDido
        {
            get { return DidoSettingModeSel == DiDoSettingMode.OnlyVDido; }
            set { if (value) DidoSettingModeSel = DiDoSettingMode.OnlyVDido; }
        }

        public bool IsBothHardwareAndVirtual
        {
            get { return DidoSettingModeSel == DiDoSettingMode.BothHardwareAndVirtual; }
            set { if (value) DidoSettingModeSel = DiDoSettingMode.BothHardwareAndVirtual; }
        }
        #endregion

        /// <summary>
        /// Always valid; the mode only decides which panes follow.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
