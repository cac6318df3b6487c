/*
 * Wizard step for choosing the encoder feedback mode of a full-closed loop. The constructor reads
 * the mode parameter and the gear switch condition parameter from BasePage, fills FeedBackModes
 * from the mode parameter's Items and preselects the current value. Choosing a mode updates the
 * picture, the note text and IsGearFeedBack. IsValid writes the chosen values back into the two
 * VariableInfo_Iner objects and lists them in SettingVars; the gear switch condition is added only
 * for mode value 2.
 */
using System.Windows;
using System.Collections.ObjectModel;

using DriverInstallationWizard.ViewModel;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify
{
    /// <summary>
    /// Full Close encoder feed back view model.
    /// </summary>
    class FullLoopEncoderFeedbackViewModel : ViewModelWizardBase
    {
        #region Member Variables
        Collection<VariableItem_Iner> _lstFeedBackMode;
        VariableItem_Iner _selectMode = null;

        int _gearSwitchConditionMode;

        /// <summary>
        /// These placeholders are replaced in the constructor by the objects from
        /// BasePage.GetVarInfo; IsValid later writes CurentVal into those same objects.
        /// </summary>
        VariableInfo_Iner _varInfoFeedBackMode = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoGearSwitchCondition = new VariableInfo_Iner();

        string _imageSource;
        bool _isGearFeedBack;
        string _notes;

        /// <summary>
        /// Address of the feed back mode parameter.
        /// </summary>
        readonly int FeedBackModeAddr = 0xF00;//3840

        /// <summary>
        /// Address of the gear switch condition parameter.
        /// </summary>
        readonly int GearSwitchConditionAddr = 0x527;//1319

        #endregion

        #region Ctor
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="basePage"></param>
        public FullLoopEncoderFeedbackViewModel(BasePage basePage)
        {
            _basePage = basePage;

            // FeedBackModes is never null here, because its getter creates an empty collection on
            // first read; in effect this check guards only against a missing BasePage.
            if (FeedBackModes != null && basePage != null)
            {
                // BindingList derives from Collection<T>, so it fits the property type while also
                // raising ListChanged events.
                Collection<VariableItem_Iner> lstModes = new System.ComponentModel.BindingList<VariableItem_Iner>();
                _varInfoFeedBackMode = basePage.GetVarInfo(FeedBackModeAddr);
                if (_varInfoFeedBackMode != null)
                {
                    _varInfoFeedBackMode.Addr = FeedBackModeAddr;
                    for (int i = 0; i < _varInfoFeedBackMode.Items.Count; i++)
                    {
                        lstModes.Add(_varInfoFeedBackMode.Items[i]);
                    }

                    FeedBackModes = lstModes;

                    if (FeedBackModes != null && FeedBackModes.Count > 0)
                    {
                        // Going through the SelectMode setter also sets the picture, the note and
                        // IsGearFeedBack for the current value.
                        SelectMode = basePage.GetSelectValue(FeedBackModes, FeedBackModeAddr);
                    }
                }
                // Read whether or not the mode parameter was found above.
                _varInfoGearSwitchCondition = _basePage.GetVarInfo(GearSwitchConditionAddr);
                if (_varInfoGearSwitchCondition != null)
                {
                    GearSwitchConditionMode = (int)basePage.ValueOfSettingVar(GearSwitchConditionAddr);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// All the encoder feed back mode collection.
        /// </summary>
        public Collection<VariableItem_Iner> FeedBackModes
        {
            get
            {
                if (this._lstFeedBackMode == null)
                {
                    this._lstFeedBackMode = new Collection<VariableItem_Iner>();
                }

                return this._lstFeedBackMode;
            }

            set
            {
                this._lstFeedBackMode = value;
                OnPropertyChanged("FeedBackModes");
            }
        }

        /// <summary>
        /// The select feed back mode.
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

                // ItemVal is cast to int to pick the case. Values other than 0, 1 and 2 leave the
                // picture, the note and IsGearFeedBack as they were, while SelectMode itself still
                // changes.
                int temp = (int)this._selectMode.ItemVal;

                #region Switch the feed back mode.

                switch (temp)
                {
                    //Position of inner encoder
                    case 0:
                        {
                            ImgSource = "../../res/image/EncoderFeedBack_Iner.png";
                            IsGearFeedBack = false;
                            Notes = Application.Current.FindResource("PositionFeedbackFromInner") as string;       
                        }
                        break;
                    //Position of full close circle
                    case 1:
                        {
                            ImgSource = "../../res/image/EncoderFeedBack_Outer.png";
                            IsGearFeedBack = false;
                            Notes = Application.Current.FindResource("PositionFeedbackFromFullCloseCircle") as string;
                        }
                        break;
                    //Position of gear
                    case 2:
                        {
                            ImgSource = "../../res/image/EncoderFeedBack_Gear.png";
                            // Only the gear mode sets IsGearFeedBack to true, which matches
                            // IsValid adding the gear switch condition only for ItemVal 2.
                            IsGearFeedBack = true;
                            //use DIDO
                            Notes = Application.Current.FindResource("UseDIFunction24") as string;
                        }
                        break;
                    default:
                        break;
                }

                #endregion

                OnPropertyChanged("SelectMode");
            }
        }

        /// <summary>
        /// Select Gear switch condition mode.
        /// </summary>
        public int GearSwitchConditionMode
        {
            get
            {
                return this._gearSwitchConditionMode;
            }
            set
            {
                this._gearSwitchConditionMode = value;

                OnPropertyChanged("GearSwitchConditionMode");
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
                // Notifies only on an actual change, unlike IsGearFeedBack and
                // GearSwitchConditionMode, which notify on every set.
                if (value != this._imageSource)
                {
                    this._imageSource = value;
                    this.OnPropertyChanged("ImgSource");
                }
            }
        }

        /// <summary>
        /// Is gear feed back.
        /// </summary>
        public bool IsGearFeedBack
        {
            get
            {
                return this._isGearFeedBack;
            }
            set
            {
                this._isGearFeedBack = value;

                OnPropertyChanged("IsGearFeedBack");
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
            // Cleared first, so each call yields exactly one or two entries. Example: with
            // SelectMode.ItemVal 2 and GearSwitchConditionMode 1, SettingVars holds the mode
            // object with CurentVal 2 followed by the gear switch condition object with CurentVal
            // 1; with ItemVal 0 or 1 it holds only the mode object.
            SettingVars.Clear();

            _varInfoFeedBackMode.CurentVal = SelectMode.ItemVal;
            SettingVars.Add(_varInfoFeedBackMode);

            if (2 == SelectMode.ItemVal)
            {
                _varInfoGearSwitchCondition.CurentVal = GearSwitchConditionMode;
                SettingVars.Add(_varInfoGearSwitchCondition);
            }

            // No range check is made, so this step never blocks moving on.
            return true;
        }
        #endregion

    }
}
