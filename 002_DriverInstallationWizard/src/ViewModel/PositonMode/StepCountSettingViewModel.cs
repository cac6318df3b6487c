/*
 * Edits one drive variable, the total step count at StepCountAddr, for a positioning wizard step.
 * The constructor pulls the variable description and current value from the BasePage; IsValid
 * checks the edited value against that description's limits and, if it fits, queues the variable
 * in SettingVars.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    using DriverInstallationWizard.Pages;

    class StepCountSettingViewModel : ViewModelWizardBase
    {
        private int _stepCount; /*总步数*/

        readonly int StepCountAddr = 1285;//总步数
        private VariableInfo_Iner _varInfoStepCount = new VariableInfo_Iner();

        #region constructor

        public StepCountSettingViewModel(BasePage basePage)
        {
            this._basePage = basePage;
            if (basePage != null)
            {
                this._varInfoStepCount = basePage.GetVarInfo(StepCountAddr);
                this.StepCount = (int)basePage.ValueOfSettingVar(StepCountAddr);
            }
        }

        #endregion

        #region Properties

        public int StepCount
        {
            get
            {
                return this._stepCount;
            }

            set
            {
                // Notification fires only on an actual change.
                if (value != this._stepCount)
                {
                    this._stepCount = value;
                    this.OnPropertyChanged("StepCount");
                }
            }

        }

        #endregion

        #region views

        /// <summary>
        /// 合法性验证
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            var minVal = (int)this._varInfoStepCount.MinVal;
            var maxVal = (int)this._varInfoStepCount.MaxVal;
            // Bounds are inclusive: with limits 1 and 100, both 1 and 100 pass, while 0 or 101
            // show the StepBoundaryFormat message and fail without touching SettingVars.
            if (this.StepCount < minVal || this.StepCount > maxVal)
            {
                string msg = string.Format((string)Application.Current.FindResource("StepBoundaryFormat"),
                    minVal, maxVal);
                System.Windows.Forms.MessageBox.Show(msg);
                return false;
            }

            // 设定变量
            this.SettingVars.Clear();
            this._varInfoStepCount.CurentVal = this.StepCount;
            this.SettingVars.Add(this._varInfoStepCount);

            return true;
        }

        #endregion
    }
}
