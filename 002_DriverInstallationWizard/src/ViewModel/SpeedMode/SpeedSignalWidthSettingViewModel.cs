/*
 * Edits the drive variable at SpeedCommandKeyboardSettingAddr for the speed-mode wizard. The
 * BasePage supplies both the variable description and its current value; IsValid keeps the edited
 * integer within the description's MinVal and MaxVal and, on success, queues the variable in
 * SettingVars as the step's only output.
 */
namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using DriverInstallationWizard.Pages;
    using InoFunctionDiagramControl.Interface;

    class SpeedSignalWidthSettingViewModel : ViewModelWizardBase
    {
        private int _iSpeedCommandKeyboardSetting;

        readonly int SpeedCommandKeyboardSettingAddr = 1553;
        private VariableInfo_Iner _varInfoSpeedCommandKeyboardSetting = new VariableInfo_Iner();

        #region constructor

        public SpeedSignalWidthSettingViewModel(BasePage basePage)
        {
            this._basePage = basePage;
            if (basePage != null)
            {
                this._varInfoSpeedCommandKeyboardSetting = basePage.GetVarInfo(SpeedCommandKeyboardSettingAddr);
                this.SpeedCommandKeyboardSetting = (int)basePage.ValueOfSettingVar(SpeedCommandKeyboardSettingAddr);
            }
        }

        #endregion

        #region Properties

        public int SpeedCommandKeyboardSetting
        {
            get
            {
                return this._iSpeedCommandKeyboardSetting;
            }

            // Unlike the step count setter, notification fires on every assignment, even with an
            // unchanged value.
            set
            {
                this._iSpeedCommandKeyboardSetting = value;
                this.OnPropertyChanged("SpeedCommandKeyboardSetting");
            }
        }

        #endregion

        #region views

        /// <summary>
        /// 合法性验证
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            var minVal = (int)this._varInfoSpeedCommandKeyboardSetting.MinVal;
            var maxVal = (int)this._varInfoSpeedCommandKeyboardSetting.MaxVal;
            // The range is inclusive; out-of-range values show the SpeedInstructionAccTimeBoundary
            // message with both limits filled in and return false, leaving SettingVars from any
            // earlier run untouched.
            if (this.SpeedCommandKeyboardSetting < minVal || this.SpeedCommandKeyboardSetting > maxVal)
            {
                string msg = string.Format((string)Application.Current.FindResource("SpeedInstructionAccTimeBoundary"),
                    minVal, maxVal);
                // This is the WPF MessageBox from System.Windows, unlike the Windows Forms one
                // used by the step-count page.
                MessageBox.Show(msg);
                return false;
            }

            // 设定变量
            this.SettingVars.Clear();
            this._varInfoSpeedCommandKeyboardSetting.CurentVal = this.SpeedCommandKeyboardSetting;
            this.SettingVars.Add(this._varInfoSpeedCommandKeyboardSetting);

            return true;
        }

        #endregion
    }
}
