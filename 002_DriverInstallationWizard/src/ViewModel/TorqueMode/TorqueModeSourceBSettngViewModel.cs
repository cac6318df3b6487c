/*
 * Lets the user pick torque source B from the items of the variable at MainAddr. The constructor
 * loads the items and the host's selection, and IsValid writes the chosen value into the page's
 * single setting.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    class TorqueModeSourceBSettngViewModel : ViewModelWizardBase
    {
        #region 定义变量
        private Collection<VariableItem_Iner> _lstSourceAMode = null;
        /// <summary>
        /// Address used both for the description and for the host's current selection.
        /// </summary>
        private readonly int MainAddr = 1793;
        private VariableItem_Iner _selectMode = null;
        private string _imageSource = null;

        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();//功能选择变量 
        #endregion

        #region 初始化

        public TorqueModeSourceBSettngViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // SourceAModes never returns null, so only basePage decides whether loading runs.
            if (SourceAModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> lstItems = new BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(MainAddr);
                _varInfo.Addr = MainAddr;

                // Items are copied into a new BindingList that the selector binds to.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstItems.Add(_varInfo.Items[i]);
                }
                SourceAModes = lstItems;
                // Called even when no items were copied, so what GetSelectValue returns for an
                // empty list decides SelectMode.
                SelectMode = basePage.GetSelectValue(SourceAModes, MainAddr);
            }

        }


        #endregion
        #region 属性
        /// <summary>
        /// 源A
        /// </summary>
        public Collection<VariableItem_Iner> SourceAModes
        {
            get
            {
                if (_lstSourceAMode == null)
                {
                    _lstSourceAMode = new Collection<VariableItem_Iner>();
                }

                return _lstSourceAMode;
            }
            set
            {
                _lstSourceAMode = value;
                OnPropertyChanged("SourceAModes");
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
            SettingVars.Clear();
            // Reads SelectMode.ItemVal, so a selection must exist; clearing first leaves exactly
            // one entry.
            _varInfo.CurentVal = this.SelectMode.ItemVal;
            SettingVars.Add(_varInfo);


            // The page is never refused.
            return true;
        }

        #endregion
    }
}
