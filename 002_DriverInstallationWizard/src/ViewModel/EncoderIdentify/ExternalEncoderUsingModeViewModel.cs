/*
 * Holds the external encoder direction for one wizard page. It loads the current value of the
 * variable at MainAddr from the host page, shows the matching image, and writes the chosen value
 * back when the page is validated.
 */
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify
{
    /// <summary>
    /// 内外编码器
    /// </summary>
    class ExternalEncoderUsingModeViewModel : ViewModelWizardBase
    {
        #region 定义变量
        private int _formMode;
        private string _imageSource = null;
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();//功能选择变量 
        /// <summary>
        /// Used both to look up the variable's description and to read its current value.
        /// </summary>
        private readonly int MainAddr = 3841;

        #endregion

        #region 初始化

        public ExternalEncoderUsingModeViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (_basePage != null)
            {
                // Replaces the default instance; if basePage is null the default stays, FormMode
                // stays 0 and no image is set.
                _varInfo = basePage.GetVarInfo(MainAddr);
                _varInfo.Addr = MainAddr;
                // Goes through the FormMode setter, so the image matches the stored value from the
                // start.
                FormMode = (int)basePage.ValueOfSettingVar(MainAddr);
            }
           
           
           }


        #endregion
        #region 属性

        /// <summary>
        /// 外编码器安装方向
        /// </summary>
        public int FormMode
        {
            get
            {
                return _formMode;
            }
            set
            {
                _formMode = value;

                // Only 0 and 1 map to an image; any other value keeps the previous ImgSource.
                switch (_formMode)
                {
                    case 0:
                        ImgSource = "../../res/image/ExternalEncoder_Forward.png";
                        break;
                    case 1:
                        ImgSource = "../../res/image/ExternalEncoder_Reverse.png";
                        break;
                  
                }
                OnPropertyChanged("FormMode");
            }
        }
        /// <summary>
        /// 方向图
        /// </summary>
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


        #endregion
        #region 方法
        public override bool IsValid()
        {
            // Clearing first keeps exactly one entry however often Next is pressed, and the page
            // is never refused.
            SettingVars.Clear();
            _varInfo.CurentVal = this.FormMode;
            SettingVars.Add(_varInfo);
            return true;
        }

        #endregion
    }

 
   
}
