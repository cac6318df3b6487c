/*
 * Computes an electronic gear ratio for a circular-table mechanism. The numerator is
 * EncoderBitVal, seeded from the page's encoder resolution, and the second term is Denominator.
 * SetGearParam receives the reduction ratio and switches to command mode. In that mode Denominator
 * is derived from 360, the command unit length and the ratio. In the other mode it is the command
 * count per cycle. Dialog commands change either input and recompute Denominator, another command
 * divides both terms down, and IsValid range-checks the ratio before staging both values in
 * SettingVars.
 */
using System;
using System.Windows;
using DriverInstallationWizard.Command;
using System.Windows.Input;
using System.Runtime.Remoting.Metadata;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Pages.PisitonMode.CommandUnitLengthSetting;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.Utility;
using System.Windows.Forms;


namespace DriverInstallationWizard.ViewModel.PositonMode
{
    internal class CircularTableGearRatioConvertViewModel : ViewModelWizardBase
    {
        private int _encoderBitVal;
        /// <summary>
        /// Reduction ratio terms default to 1/1, so CalcDenominatorCommandMode has a nonzero
        /// divisor until SetGearParam supplies real values.
        /// </summary>
        private int _speedRateNumerator = 1;
        private int _speedRateDenominator = 1;
        /// <summary>
        /// Second term of the gear ratio, paired with EncoderBitVal as the first term.
        /// </summary>
        private int _denominator;

        private readonly int NumeratorAddr  = 0x507;
        private readonly int DenominatorAddr  = 0x509;
        /// <summary>
        /// The constructor replaces these with the page's entries for the two addresses. With a
        /// null page these fresh objects remain, and IsValid fills them instead.
        /// </summary>
        private VariableInfo_Iner _varInfoNumerator = new VariableInfo_Iner();
        private VariableInfo_Iner _varInfoDenominator = new VariableInfo_Iner();

        private string _speedRateDesc;

        /// <summary>
        /// With a null page nothing is loaded, EncoderBitVal stays 0, and IsGrarRateOutofScope
        /// skips its range check.
        /// </summary>
        public CircularTableGearRatioConvertViewModel(BasePage basePage)
        {
            if (basePage != null)
            {
                _basePage = basePage;
                _varInfoNumerator = basePage.GetVarInfo(NumeratorAddr);
                _varInfoDenominator = basePage.GetVarInfo(DenominatorAddr);

                int encoderRes = _basePage.EncoderResolution;

                EncoderBitVal = encoderRes;
            }
        }

        /// <summary>
        /// Stores the ratio and formats it through the DecelerationRatioFormat resource for
        /// display. It then sets IsCommandMode to true, and because that setter recomputes even
        /// when the mode was already true, the new ratio always reaches Denominator.
        /// </summary>
        public void SetGearParam(int iRateNumerator, int iRateDenominator)
        {
            _speedRateNumerator = iRateNumerator;
            _speedRateDenominator = iRateDenominator;
           
            SpeedRateDesc = string.Format((string)System.Windows.Application.Current.FindResource("DecelerationRatioFormat"),
                _speedRateNumerator, _speedRateDenominator);

            IsCommandMode = true;
        }

        private bool _isCommandMode = true;
        public bool IsCommandMode
        {
            get
            {
                return _isCommandMode;
            }

            set
            {
                // The recompute runs before the field is stored and whether or not the value
                // changed.
                if (true == value)
                {
                    CalcDenominatorCommandMode();
                }
                else
                {
                    // Outside command mode the denominator is just the configured count per cycle,
                    // 10000 by default.
                    Denominator = CommandCountPerCycle;
                }

                _isCommandMode = value;
                OnPropertyChanged("IsCommandMode");
            }

        }
        private void CalcDenominatorCommandMode()
        {
            // Example: ratio 1/10 gives 0.1, and with the default unit length of 0.01 the result
            // is 360 / 0.01 / 0.1 = 360000.
            double actSpeedRatio = _speedRateNumerator * 1.0 / _speedRateDenominator;
            // A zero ratio or zero unit length leaves Denominator unchanged instead of dividing by
            // it.
            if (Math.Abs(actSpeedRatio) > 1e-10)
            {
                double pitch = CommandUnitLength;
                if (Math.Abs(pitch) > 1e-10)
                {
                    // The tiny bias before truncating stops a quotient that should be whole, such
                    // as 36000 for ratio 1/1 and length 0.01, from dropping to 35999 through
                    // floating-point error.
                    Denominator = (int)(360.0 / pitch / actSpeedRatio + 1e-10);
                }

              
            }
        }
        public int EncoderBitVal
        {
            get
            {
                return _encoderBitVal;
            }

            set
            {
                _encoderBitVal = value;
                OnPropertyChanged("EncoderBitVal");
            }
        }

        public int Denominator
        {
            get
            {
                return _denominator;
            }

            set
            {
                _denominator = value;
                OnPropertyChanged("Denominator");
            }
        }

        public string SpeedRateDesc
        {
            get
            {
                return _speedRateDesc;
            }

            set
            {
                _speedRateDesc = value;
                OnPropertyChanged("SpeedRateDesc");
            }
        }

        private double _commandUnitLength = 0.01;         //指令单位长度
        public double CommandUnitLength
        {
            get
            {
                return _commandUnitLength;
            }

            set
            {
                _commandUnitLength = value;
                OnPropertyChanged("CommandUnitLength");
            }
        }

        private int _commandCountPerCycle = 10000;        //编码器每转脉冲数
        public int CommandCountPerCycle
        {
            get
            {
                return _commandCountPerCycle;
            }


            set
            {
                _commandCountPerCycle = value;
                OnPropertyChanged("CommandCountPerCycle");
            }
        }


        private RelayCommand _applyCommandUnit;

        /// <summary>
        /// 设置指令单位长度
        /// </summary>
        public ICommand ApplyCommandUnit
        {
            get
            {
                if (_applyCommandUnit == null)
                {
                    _applyCommandUnit = new RelayCommand(() => Apply1());
                }
                return _applyCommandUnit;
            }
        }

        private void Apply1()
        {
            // The dialog is seeded with the current unit length. Only an OK result (true) updates
            // it, and Denominator is then recomputed by the command-mode formula regardless of
            // IsCommandMode.
            CommandUnitSettingDlg commandUnitScale = new CommandUnitSettingDlg(CommandUnitLength);

            bool? dlg = commandUnitScale.ShowDialog();
            if ((true == dlg) && dlg.HasValue)
            {
                CommandUnitLength = commandUnitScale.CommandUnitLength;
                //重算分母
                CalcDenominatorCommandMode();
            }

        }

        private RelayCommand _applyCommandPerCycle;
        /// <summary>
        /// 设置编码器每转脉冲数
        /// </summary>
        public ICommand ApplyCommandPerCycle
        {
            get
            {
                if (_applyCommandPerCycle == null)
                {
                    _applyCommandPerCycle = new RelayCommand(() => Apply2());
                }
                return _applyCommandPerCycle;
            }
        }
        private void Apply2()
        {
            // This dialog gets no current value. On OK the new count replaces Denominator
            // directly, again without checking IsCommandMode.
            CommandCountPerCycleSettingDlg commandUnitScale = new CommandCountPerCycleSettingDlg();

            bool? dlg = commandUnitScale.ShowDialog();
            if ((true == dlg) && dlg.HasValue)
            {
                CommandCountPerCycle = commandUnitScale.CommandCountPerCycle;
                Denominator = CommandCountPerCycle;
            }
        }

        private bool IsGrarRateOutofScope()
        {
            // The ratio is taken as a double. A zero Denominator with a positive EncoderBitVal
            // yields infinity, which exceeds the upper limit.
            double res = EncoderBitVal * 1.0 / Denominator;
            if (null != _basePage)
            {
                var encoderPulse = _basePage.EncoderResolution;
                // The limits scale with encoder resolution, from 0.001 to 4000 times resolution /
                // 10000. Example: resolution 131072 gives 0.0131072 to 52428.8, so 131072 / 36000
                // ≈ 3.64 passes.
                double lowLimit = 1.0 / 1000 * encoderPulse / 10000;
                double upLimit = 4000.0 * encoderPulse / 10000;
                if (res < lowLimit || res > upLimit)
                {
                    return true;
                }
            }
            

            return false;
        }

        private RelayCommand _applyDivision;

        /// <summary>
        /// 齿轮比约分取整
        /// </summary>
        public ICommand ApplyDivision
        {
            get
            {
                if (_applyDivision == null)
                {
                    _applyDivision = new RelayCommand(() => ApplyDivisionFunc());
                }
                return _applyDivision;
            }
        }

        private void ApplyDivisionFunc()
        {
            // Both terms are divided by the value from MaxDivsion, and a zero result leaves them
            // untouched. Integer division truncates, so the ratio stays the same only if that
            // value divides both terms exactly.
            int maxDiv = DriverInstallationWizard.Utility.Utility.MaxDivsion(EncoderBitVal, Denominator);
            if (0 != maxDiv)
            {
                EncoderBitVal = EncoderBitVal / maxDiv;
                Denominator = Denominator / maxDiv;
            }
               
        }
        public override bool IsValid()
        {
            if (IsGrarRateOutofScope())
            {
                // Shows the resource text in a WinForms message box and returns false, which keeps
                // the wizard on this page.
                string pitchTip = string.Format((string)System.Windows.Application.Current.FindResource("GearRatioOutOfBoundaryTip"));
                System.Windows.Forms.MessageBox.Show(pitchTip);
                return false;
            }

            // Cleared first, so each successful validation leaves only the current numerator and
            // denominator. The wizard later gathers these from every page's SettingVars.
            SettingVars.Clear();

            _varInfoNumerator.CurentVal = EncoderBitVal;
            SettingVars.Add(_varInfoNumerator);

            _varInfoDenominator.CurentVal = Denominator;
            SettingVars.Add(_varInfoDenominator);

            return true;
        }
    }
}
