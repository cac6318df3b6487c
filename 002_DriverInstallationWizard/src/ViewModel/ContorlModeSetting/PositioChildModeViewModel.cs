/*
 * Offers the position command source choices of the drive variable at ModeAddr and, on validation,
 * records the chosen one for later wizard pages. The constructor copies that variable's items into
 * PositionModes and lets the base page preselect one. IsValid rebuilds SettingVars as the single
 * variable carrying the selected value, then maps the value onto the base page's ControlModeType
 * and DIDOMode. Without a base page the list stays empty and SelectMode stays null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Define;

namespace DriverInstallationWizard.ViewModel.ContorlModeSetting
{
    using DriverInstallationWizard.Pages;

    /// <summary>
    /// Lets the user choose the position command source. Once validated, the choice is recorded
    /// for the later wizard pages.
    /// </summary>
    class PositioChildModeViewModel : ViewModelWizardBase
    {
        readonly int ModeAddr = 1280; //位置指令来源; no file gives this address
        private Collection<VariableItem_Iner> _lstPositionMode;
        private VariableItem_Iner _selectMode;

        /// <summary>
        /// Replaced by the base page's variable in the constructor; IsValid writes the choice into
        /// this same instance before adding it to SettingVars.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();

        #region constructor

        public PositioChildModeViewModel(BasePage basePage)
        {
            this._basePage = basePage;
            // The PositionModes getter never returns null, so in effect only the base page is
            // tested here.
            if (this.PositionModes != null && basePage != null)
            {
                // BindingList derives from Collection and reports list changes to bound controls.
                Collection<VariableItem_Iner> list = new BindingList<VariableItem_Iner>();
                this._varInfo = basePage.GetVarInfo(ModeAddr);
                // The address is pinned so the saved entry is always tagged with ModeAddr.
                _varInfo.Addr = ModeAddr;
                // Only the container is new; the items are the same objects as in _varInfo.Items.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    list.Add(_varInfo.Items[i]);
                }
                this.PositionModes = list;
                // With no items, SelectMode is left null.
                if (this.PositionModes != null && this.PositionModes.Count > 0)
                {
                    this.SelectMode = basePage.GetSelectValue(this.PositionModes, ModeAddr);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created empty on first read, so callers never see null.
        /// </summary>
        public Collection<VariableItem_Iner> PositionModes
        {
            get
            {
                if (this._lstPositionMode == null)
                {
                    this._lstPositionMode = new Collection<VariableItem_Iner>();
                }

                return this._lstPositionMode;
            }
            set
            {
                this._lstPositionMode = value;
                this.OnPropertyChanged("PositionModes");
            }
        }

        public VariableItem_Iner SelectMode
        {
            get
            {
                return this._selectMode;
            }
            set
            {
                this._selectMode = value;
                this.OnPropertyChanged("SelectMode");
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
            // Cleared first so that validating again leaves one entry, not duplicates.
            this.SettingVars.Clear();
            this._varInfo.CurentVal = this.SelectMode.ItemVal;
            this.SettingVars.Add(this._varInfo);
            if (this._basePage != null)
            {
                // Example: a value equal to (int)ControlModeEnum.Position_MultiFragment sets
                // ControlModeType to Position_MultiFragment and DIDOMode to Mode_DoAndCMD9_0.
                var curVal = (int)this.SelectMode.ItemVal;

                // ControlModeType decides which position wizard PositionWizardPage shows. The
                // multi-segment run mode step refines DIDOMode later.
                switch (curVal)
                {
                    // 脉冲指令
                    case (int)ControlModeEnum.Position_Pulse:
                        this._basePage.ControlModeType = ParamSettingType.Position_Pulse;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Position_Pulse;
                        break;

                    // 步进量
                    case (int)ControlModeEnum.Position_StepByStep:
                        this._basePage.ControlModeType = ParamSettingType.Position_StepByStep;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Position_StepByStep;
                        break;

                    // 多段位置
                    case (int)ControlModeEnum.Position_MultiFragment:
                        this._basePage.ControlModeType = ParamSettingType.Position_MultiFragment;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Mode_DoAndCMD9_0;
                        break;

                    // Any other value leaves ControlModeType and DIDOMode unchanged, yet
                    // SettingVars still holds the chosen value.
                    default:
                        break;
                }
            }

            // No selection is rejected; a missing base page only skips the mode mapping.
            return true;
        }

        #endregion
    }
}
