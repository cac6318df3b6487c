/*
 * Backs a torque-mode wizard step that loads two parameters from the base page and shows one of
 * them as an editable number. On validation it checks that number against the parameter's limits.
 * A valid value is recorded along with the second parameter set to 0, and the two together become
 * the step's setting variables.
 */
using System.Windows;

using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages;

using System.Windows.Controls;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    class TorqueFilterWaveConstSettingViewModel : ViewModelWizardBase
    {
         public TorqueFilterWaveConstSettingViewModel(BasePage basePage)
        {
            _basePage = basePage;

            // Without a base page both infos stay blank and the setting starts at 0.
            if (basePage != null)
            {
                
                _varInfoTorqueH0705 = basePage.GetVarInfo(TorqueH0705);
                // Any fraction is kept, so a stored 2.7 shows as 2.7.
                TorqueH0705Setting = basePage.ValueOfSettingVar(TorqueH0705);

                // Only this parameter's info is kept; IsValid always writes 0 into it.
                _varInfoTorqueH0900 = basePage.GetVarInfo(TorqueH0900);

            }
        }

        #region 属性
         public double TorqueH0705Setting
         {
             get { return _iTorqueH0705Setting; }
             set
             {
                 _iTorqueH0705Setting = value;
                 OnPropertyChanged("TorqueH0705Setting");
             }
         }
         public double TorqueH0706Setting
         {
             get { return _iTorqueH0706Setting; }
             set
             {
                 _iTorqueH0706Setting = value;
                 OnPropertyChanged("TorqueH0706Setting");
             }


         }
         #endregion 属性
         #region 方法
         /// <summary>
         /// 从界面读取数据，更新模型中的数据, 和界面对应
         /// </summary>
         /// <returns></returns>
         public override bool IsValid()
         {
             double lowBoundTorqueH0705 = _varInfoTorqueH0705.MinVal;
             double uppBoundTorqueH0705 = _varInfoTorqueH0705.MaxVal;

             // Both limits are inclusive: with limits 0 and 30, 30 passes and 30.5 is rejected.
             if (TorqueH0705Setting < lowBoundTorqueH0705 || TorqueH0705Setting > uppBoundTorqueH0705)
             {
                 string strMesseage =  string.Format((string)Application.Current.FindResource("TorqueInstructionFilterTimeBoundary"),
                            lowBoundTorqueH0705, uppBoundTorqueH0705);
                 MessageBox.Show(strMesseage);
                 // A rejected value returns before SettingVars is touched, so entries from an
                 // earlier valid pass remain.
                 return false;
             }

            

             // On success SettingVars holds exactly two entries: the entered value first and the
             // zero second.
             SettingVars.Clear();
             _varInfoTorqueH0705.CurentVal = TorqueH0705Setting;
             SettingVars.Add(_varInfoTorqueH0705);

             _varInfoTorqueH0900.CurentVal = 0;
             SettingVars.Add(_varInfoTorqueH0900);


             return true;
         }
       
         #endregion 方法

         #region 成员变量

        double _iTorqueH0705Setting;
        double _iTorqueH0706Setting;

        VariableInfo_Iner _varInfoTorqueH0705 = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoTorqueH0900 = new VariableInfo_Iner();

        private readonly int TorqueH0705 = 1797;
        private readonly int TorqueH0900 = 2304;


         #endregion

    }
}
