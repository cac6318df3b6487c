/*
 * Holds a reduction ratio as an integer numerator and denominator for a wizard page, raising
 * change notifications on every set; validation only guards against a zero denominator.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    using DriverInstallationWizard.Pages;

    class CircularTableViewModel : ViewModelWizardBase
    {
        #region Field

        /// <summary>
        /// Both parts start at 1, so an untouched page validates as a 1:1 ratio.
        /// </summary>
        private int _speedRateNumerator = 1; // 减速比分子
        private int _speedRateDenominator = 1; // 减速比分母

        #endregion

        #region constructor

        public CircularTableViewModel()
        {
        }

        #endregion


        #region Properties

        public int SpeedRateNumerator
        {
            get
            {
                return _speedRateNumerator;
            }

            set
            {
                _speedRateNumerator = value;
                OnPropertyChanged("SpeedRateNumerator");
            }
        }

        public int SpeedRateDenominator
        {
            get
            {
                return _speedRateDenominator;
            }

            set
            {
                _speedRateDenominator = value;
                OnPropertyChanged("SpeedRateDenominator");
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
            // A zero denominator shows the localized NotZero message and fails; the numerator is
            // not checked, and no SettingVars are written either way.
            if (SpeedRateDenominator == 0)
            {
                System.Windows.Forms.MessageBox.Show((string)Application.Current.FindResource("NotZero"));
                return false;
            }
            return true;
        }

        #endregion
    }
}
