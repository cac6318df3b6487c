/*
 * Picks which of three child-mode user controls to show from a main-mode number and exposes that
 * pick as ChildControl. As a wizard step it always passes validation and leaves SettingVars
 * untouched.
 */
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;
using System.Windows.Controls;


namespace DriverInstallationWizard.ViewModel.ContorlModeSetting
{
    class ChildControlModeSettingViewModel : ViewModelWizardBase
    {
        /// <summary>
        /// All three controls are built along with the view model and reused, so switching modes
        /// back and forth shows the same instances with their state.
        /// </summary>
        DriverInstallationWizard.Pages.ContorlModeSetting.PositioChildModeUserControl _positionMode
           = new DriverInstallationWizard.Pages.ContorlModeSetting.PositioChildModeUserControl();

        DriverInstallationWizard.Pages.ContorlModeSetting.SpeedChildModeUserControl _speedMode =
            new DriverInstallationWizard.Pages.ContorlModeSetting.SpeedChildModeUserControl();

        DriverInstallationWizard.Pages.ContorlModeSetting.TorqueChildModeUserControl _torqueMode
           = new DriverInstallationWizard.Pages.ContorlModeSetting.TorqueChildModeUserControl();
        
        /// <summary>
        /// Set without a change notification, so a view already bound to it does not see a later
        /// pick.
        /// </summary>
        public UserControl ChildControl { get; set; }
        #region 属性


        #endregion 属性

        #region 方法
        /// <summary>
        /// 从界面读取数据，更新模型中的数据, 和界面对应
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Any number other than 0, 1 or 2 leaves ChildControl as it was.
        /// </summary>
        public void InitChildMode(int mainMode) //选择子目录
        {
            //RespondAttribute: 0,位置；1，速度；2，转矩
            if (mainMode == 0)
                ChildControl = _positionMode;
            else if (1 == mainMode)
                ChildControl = _speedMode;
            else if (2 == mainMode)
                ChildControl = _torqueMode;
           
        }

       
        #endregion 方法
    }
}
