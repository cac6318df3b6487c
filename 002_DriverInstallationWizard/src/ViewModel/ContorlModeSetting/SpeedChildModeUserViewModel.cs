/*
 * Lets the user pick a speed control source from the options of the drive variable at ModeAddr and
 * reports the choice back to the wizard. The constructor loads that variable's items and current
 * selection from the BasePage; setting SelectMode swaps the picture path in ImgSource; IsValid
 * writes the choice into SettingVars and sets the BasePage's ControlModeType and DIDOMode, and
 * ParamSetting reads ControlModeType to pick the speed page. _basePage must be assigned before
 * SelectMode is set, since the setter queries it.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Define;

namespace DriverInstallationWizard.ViewModel.ContorlModeSetting
{
    using DriverInstallationWizard.Pages;

    class SpeedChildModeUserViewModel : ViewModelWizardBase
    {
        readonly int ModeAddr = 1538; //控制选项
        private Collection<VariableItem_Iner> _lstSpeedMode;
        private VariableItem_Iner _selectMode;

        private string _imageSource;

        /// <summary>
        /// Replaced in the constructor by the BasePage's copy; IsValid writes the chosen value into
        /// this same object before queuing it.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();

        #region constructor

        public SpeedChildModeUserViewModel(BasePage basePage)
        {
            this._basePage = basePage;
            if (this.SpeedModes != null && basePage != null)
            {
                // A BindingList is used as the concrete list; it derives from Collection, so it
                // fits the property type.
                Collection<VariableItem_Iner> list = new BindingList<VariableItem_Iner>();
                this._varInfo = basePage.GetVarInfo(ModeAddr);
                // Address is forced to ModeAddr on the returned object, so the value later placed
                // in SettingVars carries this address regardless of what GetVarInfo filled in.
                _varInfo.Addr = ModeAddr;
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    list.Add(_varInfo.Items[i]);
                }
                this.SpeedModes = list;
                // Initial selection comes from the BasePage only when options exist; with none,
                // SelectMode stays null and ImgSource stays unset.
                if (this.SpeedModes != null && this.SpeedModes.Count > 0)
                {
                    this.SelectMode = basePage.GetSelectValue(this.SpeedModes, ModeAddr);
                }
            }
        }

        #endregion

        #region Properties

        public Collection<VariableItem_Iner> SpeedModes
        {
            // Created on first read, so the getter never returns null.
            get
            {
                if (this._lstSpeedMode == null)
                {
                    this._lstSpeedMode = new Collection<VariableItem_Iner>();
                }

                return this._lstSpeedMode;
            }
            set
            {
                this._lstSpeedMode = value;
                this.OnPropertyChanged("SpeedModes");
            }
        }

        /// <summary>
        /// The setter reads ItemVal as an int to choose the image: for source A or B it checks AIAO
        /// support and picks the plain or NoAIAO picture, the combined and communication sources
        /// have one picture each, and any other value keeps the previous image. Example: ItemVal
        /// equal to Speed_SourceB on a BasePage without AIAO support gives
        /// Speed_SourceB_NoAIAO.png.
        /// </summary>
        public VariableItem_Iner SelectMode
        {
            get
            {
                return this._selectMode;
            }

            set
            {
                this._selectMode = value;

                var curVal = (int)this._selectMode.ItemVal;
                switch (curVal)
                {
                    // 外部模拟量 A
                    case (int)ControlModeEnum.Speed_SourceA:
                        if (_basePage.IsSupportAIAO())
                        {
                            this.ImgSource = "../../res/image/Speed_SourceA.png";
                        }
                        else
                        {
                            this.ImgSource = "../../res/image/Speed_SourceA_NoAIAO.png";
                        }
                        break;

                    // 外部模拟量 B
                    case (int)ControlModeEnum.Speed_SourceB:
                        if (_basePage.IsSupportAIAO())
                        {
                            this.ImgSource = "../../res/image/Speed_SourceB.png";
                        }
                        else
                        {
                            this.ImgSource = "../../res/image/Speed_SourceB_NoAIAO.png";
                        }
                        break;

                    // A 和 B	
                    case (int)ControlModeEnum.Speed_SourceAAndB:
                        this.ImgSource = "../../res/image/Speed_SourceA&B.png";
                        break;

                    // A 或 B	
                    case (int)ControlModeEnum.Speed_SourceAOrB:
                        this.ImgSource = "../../res/image/Speed_SourceAOrB.png";
                        break;

                    // 通讯
                    case (int)ControlModeEnum.Speed_SourceCommunacation:
                        this.ImgSource = "../../res/image/Speed_Comunaciton.png";
                        break;

                    default:
                        break;
                }

                this.OnPropertyChanged("SelectMode");
            }
        }

        /// <summary>
        /// A relative image path; change notification fires only when the path actually differs.
        /// </summary>
        public string ImgSource
        {
            get
            {
                return this._imageSource;
            }
            set
            {
                if (value != this._imageSource)
                {
                    this._imageSource = value;
                    this.OnPropertyChanged("ImgSource");
                }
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
            // Clearing first keeps exactly one entry, the current choice, no matter how often
            // validation runs.
            this.SettingVars.Clear();
            this._varInfo.CurentVal = this.SelectMode.ItemVal;
            this.SettingVars.Add(this._varInfo);
            if (this._basePage != null)
            {
                // Each speed source maps one-to-one to a ControlModeType and a DIDOMode of the
                // same name; unmatched values leave both unchanged.
                var curVal = (int)this.SelectMode.ItemVal;

                switch (curVal)
                {
                    // 外部模拟量 A
                    case (int)ControlModeEnum.Speed_SourceA:
                        this._basePage.ControlModeType = ParamSettingType.Speed_SourceA;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Speed_SourceA;
                        break;

                    // 外部模拟量 B
                    case (int)ControlModeEnum.Speed_SourceB:
                        this._basePage.ControlModeType = ParamSettingType.Speed_SourceB;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Speed_SourceB;
                        break;

                    // A 和 B	
                    case (int)ControlModeEnum.Speed_SourceAAndB:
                        this._basePage.ControlModeType = ParamSettingType.Speed_SourceAAndB;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Speed_SourceAAndB;
                        break;

                    // A 或 B	
                    case (int)ControlModeEnum.Speed_SourceAOrB:
                        this._basePage.ControlModeType = ParamSettingType.Speed_SourceAOrB;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Speed_SourceAOrB;
                        break;

                    // 通讯
                    case (int)ControlModeEnum.Speed_SourceCommunacation:
                        this._basePage.ControlModeType = ParamSettingType.Speed_SourceCommunacation;
                        this._basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.Speed_SourceCommunacation;
                        break;

                    default:
                        break;
                }
            }

            // Always returns true; validation here only records the choice.
            return true;
        }

        #endregion
    }
}
