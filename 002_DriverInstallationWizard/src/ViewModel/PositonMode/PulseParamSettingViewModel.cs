/*
 * Lets the user pick the pulse input terminal from the items of the parameter at MainAddr, and
 * queues that parameter with the chosen item's value. The constructor loads the parameter info and
 * its items through the base page and preselects the item GetSelectValue returns. IsValid then
 * writes the selection's ItemVal into that same variable object and places it in SettingVars.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Pulse input setting: which terminal the position pulses come in on, parameter MainAddr.
    /// The choices are the parameter's own items.
    /// </summary>
    class PulseParamSettingViewModel : ViewModelWizardBase
    {
        #region Member Variables
        private Collection<VariableItem_Iner> _lstPulseInputModes;
        private VariableItem_Iner _selectMode;

        /// <summary>
        /// Replaced in the constructor by the base page's info; that same object later carries the
        /// chosen value into SettingVars.
        /// </summary>
        VariableInfo_Iner _varInfo = new VariableInfo_Iner();

        /// <summary>
        /// Address of the pulse input terminal parameter; no file gives it.
        /// </summary>
        readonly int MainAddr = 1281;
        #endregion

        #region Ctor
        public PulseParamSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // The first check always passes because the PulseInputModes getter creates an empty
            // list instead of returning null.
            if (PulseInputModes != null && basePage != null)
            {
                // The items are copied into a new BindingList, so assigning PulseInputModes raises
                // a single change notification for the whole list.
                Collection<VariableItem_Iner> lstItems = new BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(MainAddr);
                // Set explicitly so the queued variable carries MainAddr.
                _varInfo.Addr = MainAddr;
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstItems.Add(_varInfo.Items[i]);
                }
                PulseInputModes = lstItems;
                // With no items nothing is preselected and SelectMode stays null.
                if (PulseInputModes.Count > 0)
                {
                    SelectMode = basePage.GetSelectValue(PulseInputModes, MainAddr);
                }
            }
        }
        #endregion

        #region Properties
        public Collection<VariableItem_Iner> PulseInputModes
        {
            get
            {
                if (_lstPulseInputModes == null)
                {
                    _lstPulseInputModes = new Collection<VariableItem_Iner>();
                }
                return _lstPulseInputModes;
            }
            set
            {
                _lstPulseInputModes = value;
                OnPropertyChanged("PulseInputModes");
            }
        }

        public VariableItem_Iner SelectMode
        {
            get { return _selectMode; }
            set
            {
                _selectMode = value;
                OnPropertyChanged("SelectMode");
            }
        }
        #endregion

        #region Override
        /// <summary>
        /// Always succeeds; without a selection (no items) nothing is queued.
        /// </summary>
        public override bool IsValid()
        {
            // Cleared first so repeated calls leave at most this one entry.
            SettingVars.Clear();
            if (SelectMode != null)
            {
                _varInfo.CurentVal = SelectMode.ItemVal;
                SettingVars.Add(_varInfo);
            }
            return true;
        }
        #endregion
    }
}
