/*
 * Computes an electronic gear ratio. The numerator is the page's encoder resolution. The
 * denominator is either derived from ball screw pitch, command unit length and a speed-reduction
 * ratio (command mode) or copied from a command count per cycle. SetGearParam stores the
 * mechanical values and forces command mode, which recalculates Denominator; the two dialog
 * commands change the unit length or the count and update Denominator again. ApplyDivision reduces
 * both terms, and IsValid rejects a ratio outside a range scaled by the encoder resolution before
 * writing numerator and denominator into SettingVars.
 */
using DriverInstallationWizard.Command;
using DriverInstallationWizard.Define;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.Pages.PisitonMode.CommandUnitLengthSetting;
using DriverInstallationWizard.Utility;
using InoFunctionDiagramControl.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace DriverInstallationWizard.ViewModel.PositonMode
{
    class GearRatioConvertViewModel : ViewModelWizardBase
    {
        int _encoderBitVal = 0;
        int _denominator = 0;
        string _pitchDesc;
        string _speedRateDesc;

        double _pitch = 1.0; //螺距
        int _speedRateNumerator = 1;
        int _speedRateDenominator = 1;

        readonly int NumeratorAddr = 1287;
        readonly int DenominatorAddr = 1289;
        /// <summary>
        /// Replaced by the page's variable info in the constructor; these defaults remain only when
        /// no page is given, and IsValid writes the ratio terms into whichever objects are held
        /// here.
        /// </summary>
        VariableInfo_Iner _varInfoNumerator = new VariableInfo_Iner();
        VariableInfo_Iner _varInfoDenominator = new VariableInfo_Iner();

        bool _isCommandMode = true;
        public GearRatioConvertViewModel(BasePage basePage)
        {
            if (basePage != null)
            {
                _basePage = basePage;
                _varInfoNumerator = basePage.GetVarInfo(NumeratorAddr);
                _varInfoDenominator = basePage.GetVarInfo(DenominatorAddr);


                // The numerator starts as the full encoder resolution; with no page it stays 0.
                int encoderResolution = _basePage.EncoderResolution;
                this.EncoderBitVal = encoderResolution;
            }

        }

        /// <summary>
        /// The description strings are formatted from resources, and setting IsCommandMode to true
        /// always recomputes Denominator, even when it was already true.
        /// </summary>
        public void SetGearParam(double dbPitch, int iRateNumerator, int iRateDenominator)
        {
            _pitch = dbPitch;
            _speedRateNumerator = iRateNumerator;
            _speedRateDenominator = iRateDenominator;

            this.PitchDesc = String.Format(System.Windows.Application.Current.FindResource("PitchOfBallScrewFormat").ToString(), _pitch);
            this.SpeedRateDesc = String.Format(System.Windows.Application.Current.FindResource("DecelerationRatioFormat").ToString(), _speedRateNumerator, _speedRateDenominator);
            this.IsCommandMode = true;
        }

        public bool IsCommandMode
        {
            get { return _isCommandMode; }
            set
            {
                // The mode is applied to Denominator before the flag is stored: command mode
                // recomputes it from pitch and ratio, count mode copies CommandCountPerCycle.
                if (value)
                {//默认是指令模式
                    CalcDenominatorCommandMode();
                }
                else
                {
                    this.Denominator = this.CommandCountPerCycle;
                }
                _isCommandMode = value;
                OnPropertyChanged("IsCommandMode");
            }
        }

        /// <summary>
        /// Denominator = pitch / unit length / (speed ratio numerator / denominator). Example:
        /// pitch 10, unit 0.001 and ratio 1/2 give 10 / 0.001 / 0.5 = 20000. A ratio or unit length
        /// within 1e-10 of zero leaves Denominator unchanged.
        /// </summary>
        private void CalcDenominatorCommandMode()
        {
            double dbGearRate = (_speedRateNumerator * 1.0) / _speedRateDenominator;

            if (Math.Abs(dbGearRate) > 0.0000000001)
            {
                double dbCmdUnitLength = this.CommandUnitLength;
                if (Math.Abs(dbCmdUnitLength) <= 0.0000000001)
                {
                    return;
                }

                // The tiny addition before truncating to int keeps a quotient that should be
                // whole, but comes out one rounding step below it, from being cut down by one.
                Denominator = (int)(_pitch / dbCmdUnitLength / dbGearRate + 0.0000000001);
            }
        }

        #region EncoderBitVal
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
        #endregion

        #region Denominator
        public int Denominator
        {
            get { return _denominator; }
            set { _denominator = value; OnPropertyChanged("Denominator"); }
        }
        #endregion
        #region PitchDesc
        public string PitchDesc
        {
            get { return _pitchDesc; }
            set
            {
                _pitchDesc = value;
                OnPropertyChanged("PitchDesc");
            }
        }
        #endregion
        #region SpeedRateDesc
        public string SpeedRateDesc
        {
            get { return _speedRateDesc; }
            set
            {
                _speedRateDesc = value;
                OnPropertyChanged("SpeedRateDesc");
            }
        }
        #endregion

      


        #region ApplyCommandUnit
        /// <summary>
        /// Default command unit length until the dialog changes it; a zero value makes the
        /// command-mode calculation return without changing Denominator.
        /// </summary>
        private double _commandUnitLength = 0.0001;

        public double CommandUnitLength
        {
            get { return _commandUnitLength; }
            set
            {
                _commandUnitLength = value;
                OnPropertyChanged("CommandUnitLength");
            }
        }

        private RelayCommand _applyCommandUnit;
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



        /// <summary>
        /// Opens the unit-length dialog seeded with the current value; only an OK result
        /// (ShowDialog returning true) stores the new length and recomputes Denominator from it.
        /// </summary>
        void Apply1()
        {
            CommandUnitSettingDlg dlg = new CommandUnitSettingDlg(this.CommandUnitLength);
            bool? bOk=dlg.ShowDialog();
            if (bOk.GetValueOrDefault() == true && bOk.HasValue==true)
            {
                this.CommandUnitLength = dlg.CommandUnitLength;
                this.CalcDenominatorCommandMode();
            }
        }
        #endregion

        #region ApplyCommandPerCycle

        /// <summary>
        /// Default count that count mode copies into Denominator.
        /// </summary>
        private int _commandCountPerCycle = 10000;
        public int CommandCountPerCycle
        {
            get { return _commandCountPerCycle; }
            set
            {
                _commandCountPerCycle = value;
                OnPropertyChanged("CommandCountPerCycle");
            }
        }
        private RelayCommand _applyCommandPerCycle;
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



        /// <summary>
        /// On OK the chosen count becomes both CommandCountPerCycle and Denominator; cancelling
        /// changes nothing.
        /// </summary>
        void Apply2()
        {
            CommandCountPerCycleSettingDlg dlg = new CommandCountPerCycleSettingDlg();
            bool? bOk = dlg.ShowDialog();
            if (bOk.GetValueOrDefault() == true && bOk.HasValue == true)
            {
                this.CommandCountPerCycle = dlg.CommandCountPerCycle;
                this.Denominator = this.CommandCountPerCycle;
            }
        }
        #endregion

        #region ApplyDivision

        private RelayCommand _applyDivision;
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
        /// <summary>
        /// Checks EncoderBitVal / Denominator against 0.001 to 4000 times encoderResolution/10000.
        /// Example: resolution 20000 allows 0.002 to 8000, so 20000/5 = 4000 passes. A Denominator
        /// of 0 gives an infinite double quotient, which counts as out of range; with no page
        /// nothing is rejected.
        /// </summary>
        private bool IsGrarRateOutofScope()
        {
            double dbTemp = (this.EncoderBitVal * 1.0) / this.Denominator;
            if (_basePage != null)
            {
                int encoderResolution = _basePage.EncoderResolution;
                double gearRateMin = 0.001 * encoderResolution / 10000;
                double gearRateMax = 4000.0 * encoderResolution / 10000;

                if (dbTemp < gearRateMin || dbTemp > gearRateMax)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Divides numerator and denominator by the value Utility.MaxDivsion returns for the pair;
        /// for example a result of 4 turns 10000/20000 into 2500/5000. A result of 0 skips the
        /// division.
        /// </summary>
        private void ApplyDivisionFunc()
        {
            int maxDivsion = Utility.Utility.MaxDivsion(this.EncoderBitVal, this.Denominator);
            if (maxDivsion != 0)
            {
                this.EncoderBitVal = this.EncoderBitVal / maxDivsion;
                this.Denominator = this.Denominator / maxDivsion;
            }
        }
        #endregion

        /// <summary>
        /// Shows a message and returns false when the ratio is out of range. Otherwise it clears
        /// SettingVars so repeated validation adds no duplicates, then adds the numerator variable
        /// followed by the denominator variable, each holding the current value.
        /// </summary>
        public override bool IsValid()
        {
            if (IsGrarRateOutofScope())
            {
                string strError = String.Format(System.Windows.Application.Current.FindResource("GearRatioOutOfBoundaryTip").ToString());
                System.Windows.Forms.MessageBox.Show(strError);
                return false;
            }

            SettingVars.Clear();

            // 主机电子齿轮分子
            _varInfoNumerator.CurentVal = this.EncoderBitVal;
            this.SettingVars.Add(this._varInfoNumerator);
            // 主机电子齿轮分母
            _varInfoDenominator.CurentVal = this.Denominator;
            this.SettingVars.Add(this._varInfoDenominator);

            return true;
        }

    }
}
