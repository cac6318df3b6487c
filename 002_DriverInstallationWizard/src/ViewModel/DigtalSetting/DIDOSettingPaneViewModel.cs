using System.Collections.Generic;

using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.DigtalSetting
{
    /// <summary>
    /// Pane for the hardware inputs and outputs. The settings come from whoever fills DIDOVars,
    /// not from this class.
    /// </summary>
    class DIDOSettingPaneViewModel : ViewModelWizardBase
    {
        #region Ctor
        public DIDOSettingPaneViewModel(BasePage basePage)
        {
            DIDOVars = null;
            _basePage = basePage;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The DigtalInput and DigtalOutput address setting array
        /// </summary>
        public List<VariableInfo_Iner> DIDOVars { set; get; }

        #endregion

        #region Override

        /// <summary>
        /// Check all user setting value is valid or not.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // When DIDOVars is null, SettingVars keeps whatever it held before, and the pane still
            // reports valid.
            if (DIDOVars != null)
            {
                SettingVars.Clear();
                foreach (VariableInfo_Iner varInfo in DIDOVars)
                {
                    SettingVars.Add(varInfo);
                }
            }

            return true;
        }
        #endregion
    }
}
