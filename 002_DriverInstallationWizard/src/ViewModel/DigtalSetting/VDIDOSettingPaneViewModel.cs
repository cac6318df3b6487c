/*
 * Wizard pane for virtual DIDO settings that never holds the wizard back. IsValid always returns
 * true, and when VDIDOVars has been assigned it replaces SettingVars with that list's entries.
 */
using System.Collections.Generic;
using System.Windows;

using DriverInstallationWizard.ViewModel;
using DriverInstallationWizard.UserControls;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.Define;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.DigtalSetting
{
    class VDIDOSettingPaneViewModel : ViewModelWizardBase
    {
        #region Ctor
        public VDIDOSettingPaneViewModel(BasePage basePage)
        {
            // Starts as null, so IsValid leaves SettingVars untouched until a list is assigned.
            VDIDOVars = null;
            _basePage = basePage;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The veritual DigtalInput address setting array
        /// </summary>
        public List<VariableInfo_Iner> VDIDOVars { set; get; }

        #endregion

        #region Override

        /// <summary>
        /// Check all user setting value is valid or not.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            if (VDIDOVars != null)
            {
                // Cleared first so repeated IsValid calls do not pile up duplicate entries.
                SettingVars.Clear();
                foreach (VariableInfo_Iner varInfo in VDIDOVars)
                {
                    SettingVars.Add(varInfo);
                }
            }

            return true;
        }
        #endregion
    }
}
