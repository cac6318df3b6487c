/*
 * Lets the user choose speed source B from the items of parameter 1537, and queues that parameter
 * with the chosen item's value. The constructor loads the info and items through the base page and
 * preselects the item GetSelectValue returns. IsValid writes the selection's ItemVal into the same
 * variable object and puts it alone in SettingVars. ImgSource only stores a string and raises a
 * change notice when the string changes.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    /// <summary>
    /// Page for speed source B, parameter 1537. The choices are the parameter's own items.
    /// </summary>
    class SpeedModeSourceBSettngViewModel : ViewModelWizardBase
    {
        #region 定义变量
        private Collection<VariableItem_Iner> _lstSourceBMode = null;
        private readonly int MainAddr = 1537;
        private VariableItem_Iner _selectMode = null;
        private string _imageSource = null;

        /// <summary>
        /// Replaced in the constructor by the base page's info; that instance carries the chosen
        /// value out to SettingVars.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();//功能选择变量 
        #endregion

        #region 初始化

        public SpeedModeSourceBSettngViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // SourceBModes never returns null, so only basePage decides whether the list is
            // loaded.
            if (SourceBModes != null && basePage != null)
            {
                // Copied into a new BindingList so assigning SourceBModes raises one change
                // notification for the whole list.
                Collection<VariableItem_Iner> lstItems = new BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(MainAddr);
                // Set explicitly so the queued variable carries MainAddr.
                _varInfo.Addr = MainAddr;
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstItems.Add(_varInfo.Items[i]);
                }
                SourceBModes = lstItems;
                // With no items nothing is preselected and SelectMode stays null.
                if (SourceBModes != null && SourceBModes.Count > 0)
                {
                    SelectMode = basePage.GetSelectValue(SourceBModes, MainAddr);
                }
            }

        }


        #endregion
        #region 属性
        /// <summary>
        /// 源B
        /// </summary>
        public Collection<VariableItem_Iner> SourceBModes
        {
            get
            {
                // Created on first read so a binding never receives null.
                if (_lstSourceBMode == null)
                {
                    _lstSourceBMode = new Collection<VariableItem_Iner>();
                }

                return _lstSourceBMode;
            }
            set
            {
                _lstSourceBMode = value;
                OnPropertyChanged("SourceBModes");
            }
        }

        public string ImgSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                // An equal string raises no notification.
                if (value != _imageSource)
                {
                    _imageSource = value;

                    OnPropertyChanged("ImgSource");
                }
            }
        }


        public VariableItem_Iner SelectMode
        {
            get
            {
                return _selectMode;
            }
            set
            {
                _selectMode = value;
                OnPropertyChanged("SelectMode");
            }
        }
        #endregion
        #region 方法
        public override bool IsValid()
        {
            // Cleared first so repeated validation leaves a single entry.
            SettingVars.Clear();
            _varInfo.CurentVal = this.SelectMode.ItemVal;
            SettingVars.Add(_varInfo);

            return true;
        }

        #endregion
    }
}
