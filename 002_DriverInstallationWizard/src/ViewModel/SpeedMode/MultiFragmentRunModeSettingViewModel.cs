/*
 * Lets the user pick a multi-segment run mode from the items of the variable at ModeAddr. The
 * constructor copies those items into RunModes and selects the item the host page returns. The
 * SelectMode setter then picks a picture and a localized tip for that mode. IsValid also sets the
 * host page's DIDOMode from the chosen mode, then places the variable, carrying the chosen value,
 * into SettingVars.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    class MultiFragmentRunModeSettingViewModel : ViewModelWizardBase
    {
        #region 定义变量
        private Collection<VariableItem_Iner> _lstRunMode = null;
        private readonly int ModeAddr = 4608;
        private VariableItem_Iner _selectMode = null;
        private string _imageSource = null;
        private string _notes = null;
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();//功能选择变量 
        #endregion

        #region 初始化

        public MultiFragmentRunModeSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            // RunModes creates an empty collection when unset, so it is never null here; only
            // basePage decides whether loading runs.
            if (RunModes != null && basePage != null)
            {
                // A BindingList held through its Collection base type.
                Collection<VariableItem_Iner> lstItems = new BindingList<VariableItem_Iner>();
                _varInfo = basePage.GetVarInfo(ModeAddr);
                _varInfo.Addr = ModeAddr;
                // RunModes becomes a separate list holding the same item objects as the variable's
                // Items.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    lstItems.Add(_varInfo.Items[i]);
                }
                RunModes = lstItems;
                // With no items, SelectMode stays null and no image or tip is shown.
                if (RunModes != null && RunModes.Count > 0)
                {
                    SelectMode = basePage.GetSelectValue(RunModes, ModeAddr);
                }
            }

        }


        #endregion
        #region 属性
        /// <summary>
        /// 运行模式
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
                OnPropertyChanged("RunModes");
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
                // ItemVal is cast to int and mapped. For example, 2 gives
                // MultiFragmentRunMode2.png and the RunCurrentFragmentTip text, while values
                // outside 0 to 3 keep the previous image and tip.
                int m_iMode = (int)_selectMode.ItemVal;
                if (0 == m_iMode)
                {
                    ImgSource = "../../res/image/MultiFragmentRunMode0.png";
                    // FindResource searches the application's resources and throws if the key is
                    // missing.
                    Notes = (string)Application.Current.FindResource("MultiFragmentEnableTriggerTip");
                }
                else if (1 == m_iMode)
                {
                    ImgSource = "../../res/image/MultiFragmentRunMode1.png";
                    Notes = (string)Application.Current.FindResource("MultiPositionInstructionCycleRunTip");
                }
                else if (2 == m_iMode)
                {
                    ImgSource = "../../res/image/MultiFragmentRunMode2.png";
                    Notes = (string)Application.Current.FindResource("RunCurrentFragmentTip");
                }
                else if(3 == m_iMode)
                {
                    ImgSource = "../../res/image/MultiFragmentRunMode3.png";
                    Notes = (string)Application.Current.FindResource("OnceRunModeTip");
                }
                OnPropertyChanged("SelectMode");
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

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (value != _notes)
                {
                    _notes = value;

                    OnPropertyChanged("Notes");
                }
            }
        }
        #endregion
        #region 方法
        public override bool IsValid()
        {
            if (_basePage != null)
            {
                int mode = (int)SelectMode.ItemVal;
                // Mode 2 puts the host into MultiSegmentSpecifyFun, and every other mode puts it
                // into MultiSegmentUse.
                if(2== mode)
                {
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.MultiSegmentSpecifyFun;
                }
                else
                {
                    _basePage.DIDOMode = DIDOSettingPage.Define.DIDOSettingMode.MultiSegmentUse;
                }
            }

            SettingVars.Clear();
            // Without a selection the variable is still added and keeps whatever CurentVal it had.
            if (this.SelectMode != null)
            {
                _varInfo.CurentVal = this.SelectMode.ItemVal;
            }
            SettingVars.Add(_varInfo);


            // The page is never refused.
            return true;
        }

        #endregion
    }
}
