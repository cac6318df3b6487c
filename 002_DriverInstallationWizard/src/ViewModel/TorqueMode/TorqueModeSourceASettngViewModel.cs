/*
 * Lets the user pick torque source A from the items of the variable at MainAddr. The constructor
 * copies those items into SourceAModes and selects what the host page returns for the address.
 * IsValid writes the chosen item's value into the variable and makes it the page's single setting.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    class TorqueModeSourceASettngViewModel : ViewModelWizardBase
    {
        #region 定义变量
        private Collection<VariableItem_Iner> _lstSourceAMode = null;
        /// <summary>
        /// Address used both for the variable description and for the host's current selection.
        /// </summary>
        private readonly int MainAddr = 1792;
        private VariableItem_Iner _selectMode = null;
        private string _imageSource = null;

        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();//功能选择变量 
        #endregion

        #region 初始化

        public TorqueModeSourceASettngViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // SourceAModes is never null, so loading depends only on basePage.
            if (SourceAModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> lstItems = new BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(MainAddr);
                _varInfo.Addr = MainAddr;
                // Copies the items into a new BindingList, so the selector binds to its own list.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstItems.Add(_varInfo.Items[i]);
                }
                SourceAModes = lstItems;
                // When the variable has no items, SelectMode stays null.
                if(SourceAModes!=null &&SourceAModes.Count>0)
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
            // SelectMode must be set here, since its ItemVal is read; the list is cleared first so
            // that it holds one entry.
            _varInfo.CurentVal = this.SelectMode.ItemVal;
            SettingVars.Add(_varInfo);


            // The page is never refused.
            return true;
        }

        #endregion
    }
}
