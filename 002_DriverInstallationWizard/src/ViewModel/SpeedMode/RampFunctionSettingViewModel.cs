/*
 * Edits the speed command up and down settings. The constructor reads each setting's variable info
 * and current value from the page, the two properties hold the edits, and IsValid range-checks
 * both before queuing them in SettingVars.
 */
using System.Windows;
using DriverInstallationWizard.Define;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Utility;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    class RampFunctionSettingViewModel : ViewModelWizardBase
    {
        int _iSpeedCommandUpSetting;
        int _iSpeedCommandDownSetting;
        readonly int SpeedCommandUpAddr = 1541;
        readonly int SpeedCommandDownAddr = 1542;
        VariableInfo_Iner _varInfoSpeedCommandUpSetting = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoSpeedCommandDownSetting = new VariableInfo_Iner();

        /// <summary>
        /// With a null page the variable-info fields stay as fresh objects and both settings stay
        /// 0; the page field is stored even when it is null.
        /// </summary>
        public RampFunctionSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (basePage != null)
            {
                this._varInfoSpeedCommandUpSetting = basePage.GetVarInfo(SpeedCommandUpAddr);
                this.SpeedCommandUpSetting = (int)basePage.ValueOfSettingVar(SpeedCommandUpAddr);

                this._varInfoSpeedCommandDownSetting = basePage.GetVarInfo(SpeedCommandDownAddr);
                this.SpeedCommandDownSetting = (int)basePage.ValueOfSettingVar(SpeedCommandDownAddr);

            }
        }

        #region SpeedCommandUpSetting
        public int SpeedCommandUpSetting
        {
            get { return _iSpeedCommandUpSetting; }
            set
            {
                _iSpeedCommandUpSetting = value;
                OnPropertyChanged("SpeedCommandUpSetting");
            }
        }
        #endregion
        #region SpeedCommandDownSetting
        public int SpeedCommandDownSetting
        {
            get { return _iSpeedCommandDownSetting; }
            set
            {
                _iSpeedCommandDownSetting = value;
                OnPropertyChanged("SpeedCommandDownSetting"); 
            }
        }
        #endregion

        /// <summary>
        /// Checks the up value first, then the down value, each against its own variable's MinVal
        /// and MaxVal cast to int, bounds inclusive. The first failure shows those bounds in a
        /// message and returns false without touching SettingVars.
        /// </summary>
        public override bool IsValid()
        {
            int iMinVal = (int)_varInfoSpeedCommandUpSetting.MinVal;
            int iMaxVal = (int)_varInfoSpeedCommandUpSetting.MaxVal;
            if (SpeedCommandUpSetting < iMinVal || SpeedCommandUpSetting > iMaxVal)
            {
                string strError = string.Format(System.Windows.Application.Current.FindResource("SpeedInstructionAccTimeBoundary").ToString(), iMinVal, iMaxVal);
                MessageBox.Show(strError);
                return false;
            }
            iMinVal = (int)_varInfoSpeedCommandDownSetting.MinVal;
            iMaxVal = (int)_varInfoSpeedCommandDownSetting.MaxVal;
            if (SpeedCommandDownSetting < iMinVal || SpeedCommandDownSetting > iMaxVal)
            {
                string strError = string.Format( System.Windows.Application.Current.FindResource("SpeedInstructionCutSpeedTimeBoundary").ToString(), iMinVal, iMaxVal);
                MessageBox.Show(strError);
                return false;
            }

            // Cleared before adding so that validating again, for example after stepping back and
            // forward, replaces the two entries rather than duplicating them; the order is up,
            // then down.
            base.SettingVars.Clear();

            _varInfoSpeedCommandUpSetting.CurentVal = SpeedCommandUpSetting;
            base.SettingVars.Add(this._varInfoSpeedCommandUpSetting);

            _varInfoSpeedCommandDownSetting.CurentVal = SpeedCommandDownSetting;
            base.SettingVars.Add(this._varInfoSpeedCommandDownSetting);
            return true;
        }


    }
}
