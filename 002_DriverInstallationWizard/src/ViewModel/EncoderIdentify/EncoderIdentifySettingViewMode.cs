/*
 * Selects the encoder type for the encoder identification step and turns that choice into device
 * variable writes. The constructor reads the current encoder type and bus protocol values through
 * BasePage, maps a known pair to an EncoderType, and marks the drive online when one matches.
 * IsValid turns the chosen type back into the two variable values. It rebuilds SettingVars for the
 * wizard to apply and sets BasePage.EncoderResolution to 2^20 or 2^23.
 */
using System;
using System.Windows;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
using DriverInstallationWizard.Converter;
using Math = System.Math;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DriverInstallationWizard.ViewModel.EncoderIdentify
{
    class EncoderIdentifySettingViewMode : ViewModelWizardBase
    {
        private Converter.EncoderType _encoderType;
        readonly int MainAddr;
        /// <summary>
        /// Address of the bus protocol variable, which is read and written together with the main
        /// encoder type variable.
        /// </summary>
        readonly int EncoderBusTypeAddr = 0x8;
        private bool _isOnLine;
        private bool _isAbsoluteEncoder;
        /// <summary>
        /// These instances are kept only when no BasePage is supplied; otherwise the constructor
        /// replaces them with the infos BasePage returns.
        /// </summary>
        private VariableInfo_Iner _varInfo = new VariableInfo_Iner();
        private VariableInfo_Iner _varInfoEncoderBusType = new VariableInfo_Iner();

        #region public properties
        public Converter.EncoderType EncoderTypeSel
        {
            get { return _encoderType; }
            set { _encoderType = value; OnPropertyChanged("EncoderTypeSel"); }
        }
        public bool IsOnLine
        {
            get { return _isOnLine; }
            set { _isOnLine = value; OnPropertyChanged("IsOnLine"); }
        }

        public bool IsAbsoluteEncoder
        {
            get { return _isAbsoluteEncoder; }
            set { _isAbsoluteEncoder = value; }
        }
        #endregion

        /// <summary>
        /// With a null basePage nothing is read, so IsOnLine stays false and EncoderTypeSel keeps
        /// the enum's default value.
        /// </summary>
        public EncoderIdentifySettingViewMode(BasePage basePage)
        {
            IsOnLine = false;
            this._basePage = basePage;

            if (basePage != null)
            {
                _varInfo = basePage.GetVarInfo(MainAddr);
                // Addr is set on the returned info so that, once the info is placed in
                // SettingVars, the write goes to this address.
                _varInfo.Addr = MainAddr; //设置编码器类型
                _varInfoEncoderBusType = basePage.GetVarInfo(EncoderBusTypeAddr);
                _varInfoEncoderBusType.Addr = EncoderBusTypeAddr; //设置编码器总线协议类型

                //初始化分辨率
                _basePage.EncoderResolution = (int)Math.Pow(2, 20);

                //设置默认编码器类型
                double encoder1Type = basePage.ReadVariableValue(MainAddr.ToString());

                double encoder2Type = basePage.ReadVariableValue(EncoderBusTypeAddr.ToString());
                // Values arrive as doubles, so each code is matched within 0.00001 instead of with
                // ==. A main value of 14000 alone means 20-bit incremental. For 14101 the bus
                // value decides: 14001 gives 23-bit incremental and 14100 gives 23-bit absolute,
                // while any other bus value falls through to the default.
                if (Math.Abs(14000.0 - encoder1Type) < 0.00001)
                {
                    EncoderTypeSel = Converter.EncoderType.Encoder_20BitIncremental;
                    IsOnLine = true;
                    return;
                }
                else if (Math.Abs(14101.0 - encoder1Type) < 0.00001 && Math.Abs(14001.0-encoder2Type) < 0.00001)
                {
                    EncoderTypeSel = Converter.EncoderType.Encoder_23BitIncremental;
                    IsOnLine = true;
                    return;
                }
                else if (Math.Abs(14101.0 - encoder1Type) < 0.00001 && Math.Abs(14100 - encoder2Type) < 0.00001)
                {
                    EncoderTypeSel = Converter.EncoderType.Encoder_23BitAbsolute;
                    IsOnLine = true;
                    return;
                }
                else
                {
                    //默认值
                    EncoderTypeSel = Converter.EncoderType.Encoder_20BitIncremental;
                    // No pair was recognized, so the type falls back to 20-bit incremental with
                    // IsOnLine still false. That flag is what tells this fallback apart from a
                    // matched 20-bit reading.
                    return;
                }
            }
        }

        #region Public Methods
        public override bool IsValid()
        {
            // Cleared first so that each call lists only the current choice; otherwise repeated
            // Next clicks would add the same infos again.
            SettingVars.Clear();
            if (EncoderTypeSel == Converter.EncoderType.Unkown)
            {
                MessageBox.Show((string)System.Windows.Application.Current.FindResource("ChooseEncoderTypeFirst"));
                return false;
            }
            // Starts at 2^20 = 1048576, so a type not matched below still writes a 20-bit
            // resolution and adds only the main variable.
            int encoderResolution = (int)Math.Pow(2, 20);
            if (Converter.EncoderType.Encoder_20BitIncremental == EncoderTypeSel)
            {
                _varInfo.CurentVal = 14000; //编码器类型选择：20bit光电编码器(默认)
                encoderResolution = (int)Math.Pow(2, 20);
                IsAbsoluteEncoder = false;
            }
            else if (Converter.EncoderType.Encoder_23BitIncremental == EncoderTypeSel)
            {
                _varInfo.CurentVal = 14101; //编码器类型选择：23bit光电编码器		                     
                _varInfoEncoderBusType.CurentVal = 14001; //编码器总线协议选择：23bit光电编码器
                encoderResolution = (int)Math.Pow(2, 23);
                IsAbsoluteEncoder = false;
                // Only the 23-bit types add the bus protocol variable; the 20-bit branch leaves it
                // out of SettingVars.
                SettingVars.Add(_varInfoEncoderBusType);
            }
            else if (Converter.EncoderType.Encoder_23BitAbsolute == EncoderTypeSel)
            {
                _varInfo.CurentVal = 14101; //编码器类型选择：23bit绝对式编码器
                _varInfoEncoderBusType.CurentVal = 14100; //编码器总线协议选择：23bit绝对式编码器
                // 2^23 = 8388608.
                encoderResolution = (int)Math.Pow(2, 23);
                IsAbsoluteEncoder = true;
                SettingVars.Add(_varInfoEncoderBusType);
            }
            // This overwrites the 2^20 set in the constructor each time validation passes.
            _basePage.EncoderResolution = encoderResolution;
            // The main type variable goes in last, after the bus variable if one was added.
            SettingVars.Add(_varInfo);
            return true;
        }
        #endregion
    }
}
