using System.Windows;

using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    /// <summary>
    /// Torque command keyboard setting view model.
    /// </summary>
    class DigitalSettingViewModel : ViewModelWizardBase
    {
        #region Member Variables
        int _iTorqueCommandKeyboardSetting;
        /// <summary>
        /// The field default is replaced by the constructor argument.
        /// </summary>
        int TorqueCommandKeyboardSettingAddr = 1795;

        VariableInfo_Iner _varInfoTorqueCommandKeyboardSetting = new VariableInfo_Iner();

        /// <summary>
        /// Resource key of the out-of-range message; the speed wizard's keyboard page sets its own.
        /// </summary>
        protected string _boundaryKey = "TorqueInstructionSettingBoundary";
        #endregion

        #region Ctor
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="basePage"></param>
        /// <param name="iTorqueCommandKeyboardSetting">Address of the keyboard setting parameter</param>
        public DigitalSettingViewModel(BasePage basePage, int iTorqueCommandKeyboardSetting)
        {
            _basePage = basePage;

            if (basePage != null)
            {
                _varInfoTorqueCommandKeyboardSetting = basePage.GetVarInfo(iTorqueCommandKeyboardSetting);
                TorqueCommandKeyboardSetting = (int)basePage.ValueOfSettingVar(iTorqueCommandKeyboardSetting);
            }

            TorqueCommandKeyboardSettingAddr = iTorqueCommandKeyboardSetting;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Torque command keyboard setting value.
        /// </summary>
        public int TorqueCommandKeyboardSetting
        {
            get
            {
                return this._iTorqueCommandKeyboardSetting;
            }
            set
            {
                this._iTorqueCommandKeyboardSetting = value;

                OnPropertyChanged("TorqueCommandKeyboardSetting");
            }
        }
        #endregion

        #region Override
        /// <summary>
        /// Check user has set right parameter or not.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // Limits come from the parameter's own range and are inclusive. For example, with
            // MinVal 0 and MaxVal 300, 300 passes and 301 fails.
            int minVal = (int)_varInfoTorqueCommandKeyboardSetting.MinVal;
            int maxVal = (int)_varInfoTorqueCommandKeyboardSetting.MaxVal;

            if (TorqueCommandKeyboardSetting < minVal || TorqueCommandKeyboardSetting > maxVal)
            {
                // The boundary text gets the minimum as {0} and the maximum as {1}.
                string message = string.Format((string)Application.Current.FindResource(_boundaryKey), minVal, maxVal);
                System.Windows.Forms.MessageBox.Show(message);
                // Returning before SettingVars is touched leaves the previous settings in place
                // when the value is out of range.
                return false;
            }

            SettingVars.Clear();

            _varInfoTorqueCommandKeyboardSetting.CurentVal = TorqueCommandKeyboardSetting;
            SettingVars.Add(_varInfoTorqueCommandKeyboardSetting);

            return true;
        }
        #endregion
    }
}
