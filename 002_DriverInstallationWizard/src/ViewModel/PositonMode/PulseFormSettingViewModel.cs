using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Pulse form setting view model.
    /// </summary>
    class PulseFormSettingViewModel : ViewModelWizardBase
    {
        #region Member Variables
        int _formMode;

        VariableInfo_Iner _varInfo = new VariableInfo_Iner();

        /// <summary>
        /// Address of the pulse form parameter.
        /// </summary>
        readonly int MainAddr = 1295;
        #endregion

        #region Ctor
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="basePage"></param>
        public PulseFormSettingViewModel(BasePage basePage)
        {
            // The constructor reads the current pulse form so the page opens on the drive's value.
            _basePage = basePage;

            if (basePage != null)
            {
                _varInfo = basePage.GetVarInfo(MainAddr);
                // The address is stored because this entry is the one handed back by IsValid.
                _varInfo.Addr = MainAddr;
                FormMode = (int)basePage.ValueOfSettingVar(MainAddr);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Select pulse form mode.
        /// </summary>
        public int FormMode
        {
            get
            {
                return this._formMode;
            }
            set
            {
                this._formMode = value;

                OnPropertyChanged("FormMode");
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
            // No range check is done here. Whatever FormMode holds is written, and SettingVars is
            // rebuilt on each call.
            SettingVars.Clear();

            _varInfo.CurentVal = FormMode;
            SettingVars.Add(_varInfo);

            return true;
        }
        #endregion
    }
}
