/*
 * Edits one analog input setting at an address the caller supplies, together with a Speed value
 * derived from it as 100 divided by the setting. The CalcSpeed command converts in the other
 * direction. IsValid checks the setting against the variable's limits before offering it as this
 * page's only setting.
 */
using System.Windows.Input;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.Command;
using InoFunctionDiagramControl.Interface;
using System;
using System.Windows;

namespace DriverInstallationWizard.ViewModel.TorqueMode
{
    class AISourceSettingViewModel : ViewModelWizardBase
    {
        #region 定义变量

        double _iH0381Setting = 0.0;
        double _iSpeed = 0.0;

        VariableInfo_Iner _varInfoH0381 = new VariableInfo_Iner();
        readonly int SpecifyAddr;
        private RelayCommand _applyCalc;

        #endregion

        #region 初始化
        public AISourceSettingViewModel(BasePage basePage, int iSpecifyAddr)
        {
            _basePage = basePage;
            if(basePage != null)
            {
                _varInfoH0381 = basePage.GetVarInfo(iSpecifyAddr);
                // The stored value is kept with its fraction.
                H0381Setting = basePage.ValueOfSettingVar(iSpecifyAddr);
            }

            SpecifyAddr = iSpecifyAddr;
            // Example: a stored 2.5 gives 100 / 2.5 = 40, cast to int, so Speed shows 40; a stored
            // 3 gives 33.33 and Speed 33.
            Speed = (int)(100 / H0381Setting);
        }

        #endregion
        #region 属性

        public double H0381Setting
        {
            get
            {
                return _iH0381Setting;
            }
            set
            {
                _iH0381Setting = value;
                OnPropertyChanged("H0381Setting");
            }
        }

        public double Speed
        {
            get
            {
                return _iSpeed;
            }
            set
            {
                _iSpeed = value;
                OnPropertyChanged("Speed");
            }
        }

        public ICommand CalcSpeed
        {
            get
            {
                if (_applyCalc == null)
                {
                    _applyCalc = new RelayCommand(
                        new Action(() => this.Apply1()));
                }
                return _applyCalc;
            }
        }
       
        private void Apply1()
        {
            // Speeds within 0.001 of zero leave the setting unchanged, which avoids dividing by a
            // near-zero value.
            if (Math.Abs(Speed) > 0.001)
            {
                H0381Setting = 100 / Speed;
                // Rounds to two decimals by formatting and parsing back: a Speed of 30 gives
                // 3.3333, then 3.33.
                H0381Setting = double.Parse(H0381Setting.ToString("0.00"));
            }
        }
        #endregion
        #region 方法
        public override bool IsValid()
        {
            // The limits are truncated to int before comparing.
            int minVal = (int)_varInfoH0381.MinVal;
            int maxVal = (int)_varInfoH0381.MaxVal;
            // For example, with limits 1 and 10, a setting of 12 shows the message and the page
            // fails validation.
            if (this.H0381Setting < minVal || this.H0381Setting > maxVal)
            {
                string strMes = string.Format(Application.Current.FindResource("SpeedInstruction10BoundaryFormat") as string, minVal, maxVal);
                MessageBox.Show(strMes);
                return false;
            }

            // Cleared first so that only this variable is offered.
            SettingVars.Clear();
            _varInfoH0381.CurentVal = this.H0381Setting;
            SettingVars.Add(_varInfoH0381);
           
            return true;
        }

        #endregion
    }
}
