/*
 * Wizard step for choosing the torque limit mode. The constructor reads the parameter at ModeAddr
 * from BasePage, copies its Items into RunModes and preselects the current value through
 * SelectMode. The SelectMode setter swaps the picture for mode values 0 to 4. IsValid stores the
 * chosen ItemVal as CurentVal on the same VariableInfo_Iner object and puts that object alone into
 * SettingVars.
 */
using System.Collections.ObjectModel;

using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    /// <summary>
    /// Torque command limit setting view model.
    /// </summary>
    class TorqueCommandLimitSettingViewModel : ViewModelWizardBase
    {
        #region Member Variables
        Collection<VariableItem_Iner> _lstRunMode;
        VariableItem_Iner _selectMode = null;

        string _imageSource;
        string _notes;

        /// <summary>
        /// A placeholder until the constructor replaces it with BasePage's object for ModeAddr;
        /// without a BasePage the placeholder stays, and IsValid writes into it.
        /// </summary>
        VariableInfo_Iner _varInfo = new VariableInfo_Iner();

        /// <summary>
        /// Address of the torque limit mode parameter.
        /// </summary>
        readonly int ModeAddr = 1799;
        #endregion

        #region Ctor
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="basePage"></param>
        public TorqueCommandLimitSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;

            // RunModes creates an empty collection on first read, so only the BasePage null check
            // can skip this block.
            if (RunModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> lstModes = new System.ComponentModel.BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(ModeAddr);
                // Addr is set on the object before it goes into SettingVars, so the entry applied
                // by the wizard carries the address it was read from.
                _varInfo.Addr = ModeAddr;
                // Items are copied one by one into a new BindingList, so RunModes is a separate
                // list from the parameter's own Items collection, though it holds the same item
                // objects.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstModes.Add(_varInfo.Items[i]);
                }

                RunModes = lstModes;

                if (RunModes != null && RunModes.Count > 0)
                {
                    // Goes through the setter so ImgSource matches the preselected mode from the
                    // start.
                    SelectMode = basePage.GetSelectValue(RunModes, ModeAddr);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// All the torque limit mode collection.
        /// </summary>
        public Collection<VariableItem_Iner> RunModes
        {
            get
            {
                if (this._lstRunMode == null)
                {
                    this._lstRunMode = new Collection<VariableItem_Iner>();
                }

                return this._lstRunMode;
            }

            set
            {
                this._lstRunMode = value;
                OnPropertyChanged("RunModes");
            }
        }

        /// <summary>
        /// The select torque limit mode.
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

                // The int value of ItemVal picks the picture. Values outside 0 to 4 keep the
                // previous ImgSource while SelectMode still changes; for example, ItemVal 3
                // selects TorqueLimit3.png.
                int temp = (int)this._selectMode.ItemVal;

                switch (temp)
                {
                    case 0:
                        ImgSource = "../../res/image/TorqueLimit0.png";
                        break;
                    case 1:
                        ImgSource = "../../res/image/TorqueLimit1.png";
                        break;
                    case 2:
                        ImgSource = "../../res/image/TorqueLimit2.png";
                        break;
                    case 3:
                        ImgSource = "../../res/image/TorqueLimit3.png";
                        break;
                    case 4:
                        ImgSource = "../../res/image/TorqueLimit4.png";
                        break;
                    default:
                        break;
                }

                // Raised even when the same item is set again, unlike ImgSource, which notifies
                // only on a real change.
                OnPropertyChanged("SelectMode");
            }
        }

        /// <summary>
        /// Image source when is selecting.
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

        /// <summary>
        /// Notes
        /// </summary>
        public string Notes
        {
            get
            {
                return this._notes;
            }

            set
            {
                if (value != this._notes)
                {
                    this._notes = value;
                    this.OnPropertyChanged("Notes");
                }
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
            // Cleared first, so repeated calls leave exactly one entry. No range check is made, so
            // this step always returns true and never blocks moving on.
            SettingVars.Clear();

            _varInfo.CurentVal = SelectMode.ItemVal;
            SettingVars.Add(_varInfo);

            return true;
        }
        #endregion
    }
}
