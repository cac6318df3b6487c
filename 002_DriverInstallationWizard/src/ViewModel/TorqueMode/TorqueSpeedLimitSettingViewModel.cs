/*
 * View model for the torque mode speed limit step. It loads the variable at 1809 from the base
 * page, lists its items and picks the current selection through the base page. It shows a picture
 * for modes 0 to 2. On IsValid it puts that variable, set to the selected value, into SettingVars.
 */
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    class TorqueSpeedLimitSettingViewModel : ViewModelWizardBase
    {
        /// <summary>
        /// Address of the speed limit mode variable, used both to fetch it and to find the current
        /// selection.
        /// </summary>
        readonly int ModeAddr = 1809;
        private Collection<VariableItem_Iner> _lstRunMode;
        private VariableItem_Iner _selectMode;
        private string _imageSource;
        private string _notes;
        /// <summary>
        /// Replaced in the constructor by the base page's variable object, which IsValid later
        /// updates and publishes.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();


        public TorqueSpeedLimitSettingViewModel(DriverInstallationWizard.Pages.BasePage basePage)
        {
            _basePage = basePage;

            // The RunModes check always passes because the getter creates an empty list; only a
            // null basePage stops the loading.
            if (this.RunModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> coll = new BindingList<VariableItem_Iner>();
                this._varInfo = basePage.GetVarInfo(ModeAddr);
                // Addr is rewritten to 1809 on the returned object before it is ever published.
                _varInfo.Addr = ModeAddr;
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    coll.Add(_varInfo.Items[i]);
                }
                this.RunModes = coll;
                // With no items, SelectMode stays null, and IsValid then leaves SettingVars empty.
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
            // A mode outside 0 to 2 keeps the previous picture. This setter never changes Notes.
            set
            {
                _selectMode = value;
                int nRunMod = (int)_selectMode.ItemVal;
                switch (nRunMod)
                {

                    case 0://P/N速度模式
                        ImgSource = "../../res/image/TorqueLimit0.png";
                        break;
                    case 1://正速度限制模式
                        ImgSource = "../../res/image/TorqueLimit1.png";
                        break;
                    case 2://负速度限制模式
                        ImgSource = "../../res/image/TorqueLimit2.png";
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
        /// Replaces SettingVars with just the mode variable, carrying the current selection's
        /// value, or leaves it empty when no mode is selected. Always returns true.
        /// </summary>
        public override bool IsValid()
        {
            SettingVars.Clear();
            if (this.SelectMode != null)
            {
                this._varInfo.CurentVal = this.SelectMode.ItemVal;
                SettingVars.Add(_varInfo);
            }
            return true;

        }
    }

}
