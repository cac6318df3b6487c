/*
 * Holds two view models for the position mode wizard. MultiFragmentRunModeSettingViewModel loads
 * the mode variable at 4352 from the base page and offers its items for selection. It shows a
 * picture and a tip for the chosen mode. On IsValid it sets the base page's DIDOMode from that
 * mode and puts the variable, carrying the selected value, into SettingVars.
 * GearRatioSettingModeViewModel only holds a setting mode number and always passes validation.
 */
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    class MultiFragmentRunModeSettingViewModel : ViewModelWizardBase
    {
        /// <summary>
        /// Address of the run mode variable. It is used both to fetch the variable and to find the
        /// current selection.
        /// </summary>
        readonly int ModeAddr = 4352;
        private Collection<VariableItem_Iner> _lstRunMode;
        private VariableItem_Iner _selectMode;
        private string _imageSource;
        private string _notes;
        /// <summary>
        /// Replaced in the constructor by the object GetVarInfo returns, so IsValid writes the
        /// selection into that same object.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();


        public MultiFragmentRunModeSettingViewModel(DriverInstallationWizard.Pages.BasePage basePage)
        {
            _basePage = basePage;

            // RunModes is never null because its getter creates an empty collection, so only a
            // null basePage skips the loading.
            if (this.RunModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> coll = new BindingList<VariableItem_Iner>();
                this._varInfo = basePage.GetVarInfo(ModeAddr);
                // Addr is set again on the returned object so that the published variable carries
                // 4352.
                _varInfo.Addr = ModeAddr;
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    coll.Add(_varInfo.Items[i]);
                }
                this.RunModes = coll;
                // The selection is set only when the variable has items; otherwise SelectMode
                // stays null.
                if (this.RunModes != null && this.RunModes.Count > 0)
                {
                    this.SelectMode = basePage.GetSelectValue(this.RunModes, ModeAddr);
                }
            }
        }
        /// <summary>
        /// 运行模式列表
        /// </summary>
        public Collection<VariableItem_Iner> RunModes
        {
            get
            {
                if (_lstRunMode == null)
                {
                    _lstRunMode = new Collection<VariableItem_Iner>();
                }
                return _lstRunMode;
            }

            set
            {

                _lstRunMode = value;
                this.OnPropertyChanged("RunModes");
            }
        }

        public VariableItem_Iner SelectMode
        {
            get { return this._selectMode; }
            // Values 0 to 3 each set their own picture and a tip read from application resources
            // by key. Any other value keeps the previous picture and tip, but the change is still
            // announced.
            set
            {
                _selectMode = value;
                int nRunMod = (int)_selectMode.ItemVal;
                switch (nRunMod)
                {

                    case 0:
                        ImgSource = "../../res/image/MultiFragmentRunMode0.png";
                        Notes = (string)Application.Current.FindResource("MultiFragmentEnableTriggerTip");
                        break;
                    case 1:
                        ImgSource = "../../res/image/MultiFragmentRunMode1.png";
                        Notes = (string)Application.Current.FindResource("MultiPositionInstructionCycleRunTip");
                        break;
                    case 2:
                        ImgSource = "../../res/image/MultiFragmentRunMode2.png";
                        Notes = (string)Application.Current.FindResource("RunCurrentFragmentTip");
                        break;
                    case 3:
                        ImgSource = "../../res/image/MultiFragmentRunMode3.png";
                        Notes = (string)Application.Current.FindResource("OnceRunModeTip");
                        break;
                }
                this.OnPropertyChanged("SelectMode");
            }
        }

        public string ImgSource
        {
            get { return _imageSource; }
            set
            {
                // Assigning the same path again raises no notification.
                if (value != _imageSource)
                {
                    _imageSource = value;
                    this.OnPropertyChanged("ImgSource");
                }
            }
        }
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (value != _notes)
                {
                    _notes = value;
                    this.OnPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Maps mode 0 to Mode_DoAndCMD9_0, 1 to _2, 2 to _3 and 3 to _4 on the base page; any
        /// other mode leaves DIDOMode unchanged. It then publishes the mode variable with the
        /// selected value and returns true.
        /// </summary>
        public override bool IsValid()
        {
            int intMode = (int)this.SelectMode.ItemVal;
            switch (intMode)
            {
                case 0:
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Mode_DoAndCMD9_0;
                    break;
                case 1:
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Mode_DoAndCMD9_2;
                    break;
                case 2:
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Mode_DoAndCMD9_3;
                    break;
                case 3:
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Mode_DoAndCMD9_4;
                    break;
            }

            // Clearing first means SettingVars holds exactly one entry, however often IsValid
            // runs.
            SettingVars.Clear();
            this._varInfo.CurentVal = this.SelectMode.ItemVal;
            SettingVars.Add(_varInfo);
            return true;

        }
    }

    /// <summary>
    /// Holds the gear ratio setting mode, starting at 0. Validation always succeeds and adds
    /// nothing to SettingVars.
    /// </summary>
    class GearRatioSettingModeViewModel : ViewModelWizardBase
    {
        private int _settingMode;

        public GearRatioSettingModeViewModel()
        {
            _settingMode = 0;
        }
        public int SettingMode
        {
            get { return _settingMode; }
            set
            {
                _settingMode = value;
                this.OnPropertyChanged("SettingMode");
            }
        }
        public override bool IsValid()
        {
            return true;
        }
    }
}
