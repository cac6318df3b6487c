/*
 * Backs the main-mode step of the control-mode wizard. It loads the parameter at address 512 from
 * the base page, offers the first three of its items as modes, and tracks the chosen one together
 * with a matching image path. On validation it records the choice as that parameter's new value.
 */
using System.Collections.ObjectModel;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;
using System.ComponentModel;
using InoFunctionDiagramControl.View;

namespace DriverInstallationWizard.ViewModel.ContorlModeSetting
{
    class MainControlModeViewModel : ViewModelWizardBase
    {
        public MainControlModeViewModel(BasePage basePage)
        {
            _basePage = basePage;

            // Without a base page the mode list stays empty and no mode is selected.
            if (MainModes != null && basePage != null)
            {
                Collection<VariableItem_Iner> tempItems = new BindingList<VariableItem_Iner>();

                _varInfo = basePage.GetVarInfo(MainAddr);
                _varInfo.Addr = MainAddr;

                // Only indexes 0 to 2 are copied: the loop ends at index 3, so every item after it
                // is left out as well, and a list with fewer items is copied whole.
                for (int i = 0; i < _varInfo.Items.Count; i++)
                {
                    if (i == 3) break;//3:Speed_Torue mode no need to display.

                    tempItems.Add(_varInfo.Items[i]);
                }

                MainModes = tempItems;

                // The starting choice comes from the base page and is looked up against the
                // trimmed list.
                SelectMode = basePage.GetSelectValue(MainModes,MainAddr);
            }
        }

        #region 属性
        public Collection<VariableItem_Iner> MainModes
        {
            get
            {
                if (_lstMainMode == null)
                {
                    _lstMainMode = new Collection<VariableItem_Iner>();

                }

                return _lstMainMode;
            }

            set
            {
                _lstMainMode = value;
                OnPropertyChanged("MainModes");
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
                 // The value must not be null, since ItemVal is read at once; values other than 0,
                 // 1 and 2 keep the previous image.
                 int localMode = (int)_selectMode.ItemVal;
                 switch (localMode)
                 { 
                    case 0:
                        ImgSource = "../../res/image/速度.png";
                        break;
                    case 1:
                        ImgSource = "../../res/image/位置.png";
                        break;
                    case 2:
                        ImgSource = "../../res/image/转矩.png";
                        break;

                 }

                 OnPropertyChanged("SelectMode");
            }
        }

        public string ImgSource
        {
            get { return _imageSource; }
            set
            {
                // Notifies only when the path actually changes.
                if (value != _imageSource)
                {
                    _imageSource = value;
                    OnPropertyChanged("ImgSource");

                }
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 从界面读取数据，更新模型中的数据, 和界面对应
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {

            // Clearing first keeps exactly one entry, the mode parameter with the current choice,
            // however often Next is pressed.
            SettingVars.Clear();
            _varInfo.CurentVal = SelectMode.ItemVal;
            SettingVars.Add(_varInfo);

            return true;
        }
       
        #endregion

        #region 私有变量
        private Collection<VariableItem_Iner> _lstMainMode;
        private VariableItem_Iner _selectMode;
        private string _imageSource;
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();
        private readonly int MainAddr = 512;
        #endregion
    }
}
