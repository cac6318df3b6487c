using System;
using System.Windows;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    /// <summary>
    /// Direct entry of the electronic gear numerator and denominator, written to the parameters at
    /// 1287 and 1289 as the convert pages write them.
    /// </summary>
    class GearRadioDirectSetttingViewModel : ViewModelWizardBase
    {
        int _gearNumerator = 1;
        int _gearDenominator = 1;

        readonly int NumeratorAddr = 1287;
        readonly int DenominatorAddr = 1289;
        VariableInfo_Iner _varInfoNumerator = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoDenominator = new VariableInfo_Iner();

        /// <summary>
        /// Opens on the values an earlier step set, else the drive's; without a base page both
        /// stay 1.
        /// </summary>
        public GearRadioDirectSetttingViewModel(BasePage basePage)
        {
            _basePage = basePage;
            if (basePage != null)
            {
                _varInfoNumerator = basePage.GetVarInfo(NumeratorAddr);
                _varInfoDenominator = basePage.GetVarInfo(DenominatorAddr);
                GearNumerator = (int)basePage.ValueOfSettingVar(NumeratorAddr);
                GearDenominator = (int)basePage.ValueOfSettingVar(DenominatorAddr);
            }
        }

        #region Properties
        /// <summary>
        /// 电子齿轮分子
        /// </summary>
        public int GearNumerator
        {
            get { return _gearNumerator; }
            set
            {
                _gearNumerator = value;
                OnPropertyChanged("GearNumerator");
            }
        }

        /// <summary>
        /// 电子齿轮分母
        /// </summary>
        public int GearDenominator
        {
            get { return _gearDenominator; }
            set
            {
                _gearDenominator = value;
                OnPropertyChanged("GearDenominator");
            }
        }
        #endregion

        /// <summary>
        /// A zero denominator shows the NotZero message and fails the step. Otherwise SettingVars
        /// holds the numerator and the denominator.
        /// </summary>
        public override bool IsValid()
        {
            if (GearDenominator == 0)
            {
                System.Windows.Forms.MessageBox.Show((string)Application.Current.FindResource("NotZero"));
                return false;
            }

            SettingVars.Clear();

            _varInfoNumerator.CurentVal = GearNumerator;
            SettingVars.Add(_varInfoNumerator);

            _varInfoDenominator.CurentVal = GearDenominator;
            SettingVars.Add(_varInfoDenominator);

            return true;
        }
    }
}
