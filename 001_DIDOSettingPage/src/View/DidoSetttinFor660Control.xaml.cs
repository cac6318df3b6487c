/*
 * Fills a DIDO settings view of seven input rows (DI1–DI5, DI8, DI9) and five output rows
 * (DO1–DO5) from fixed tables. InitUI binds each row to its label text, two numbers and the
 * PageView. ResetUI writes a preset function value into every row for the chosen control mode, and
 * the brake flag then decides DO3 last. ReadDIDOSetting asks each row to refresh its function and
 * logic, and GetSettingVar returns the two variables of every row. The same twelve rows appear in
 * all four methods, so adding or removing a row means changing each of them.
 */
using DIDOSettingPage.Define;
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;
using System.Windows;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DidoSetttinFor660Control.xaml 的互動邏輯
    /// </summary>
    public partial class DidoSetttinFor660Control : DIDOSettingBase
    {
        public DidoSetttinFor660Control()
        {
            // InitializeComponent has to come first because it creates the named row fields that
            // every later method uses.
            InitializeComponent();
            DataContext = this;
            Loaded += OnLoad;
        }

        void OnLoad(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// A null pageView skips all binding and leaves each row as the XAML built it, and no later
        /// method checks for that case. Callers are expected to run this before ResetUI,
        /// ReadDIDOSetting or GetSettingVar.
        /// </summary>
        public override void InitUI(PageView pageView)
        {
            if (pageView != null)
            {
                // Each input row gets a label and two consecutive numbers. The pairs climb by two
                // from 770: DI1 gets 770/771, DI2 gets 772/773, and so on up to DI5 with 778/779.
                // DI8 resumes at 784/785, so this view claims none of 780 through 783.
                controlDI1.Init("DI1 9", 770, 771, pageView);
                controlDI2.Init("DI2 10", 772, 773, pageView);
                controlDI3.Init("DI3 34", 774, 775, pageView);
                controlDI4.Init("DI4 8", 776, 777, pageView);
                controlDI5.Init("DI5 33", 778, 779, pageView);
                controlDI8.Init("DI8 30", 784, 785, pageView);
                controlDI9.Init("DI9 12", 786, 787, pageView);

                // Each output row gets two labels, one for the plus side and one for the minus
                // side, plus a pair of consecutive numbers. The pairs climb by two from 1024/1025
                // for DO1 to 1032/1033 for DO5, with no gap.
                controlDO1.Init("7 DO1+", "6 DO1-", 1024, 1025, pageView);
                controlDO2.Init("5 DO2+", "4 DO2-", 1026, 1027, pageView);
                controlDO3.Init("3 DO3+", "2 DO3-", 1028, 1029, pageView);
                controlDO4.Init("1 DO4+", "26 DO4-", 1030, 1031, pageView);
                controlDO5.Init("28 DO5+", "27 DO5-", 1032, 1033, pageView);
            }
        }
        /// <summary>
        /// Each listed case assigns a function to all twelve rows, so a mode switch fully replaces
        /// the previous assignment instead of layering on it. Every case writes None to DO3, and
        /// the brake check after the switch is what finally decides DO3. The enum values are cast
        /// to int because rows take a plain number.
        /// </summary>
        public override void ResetUI(DIDOSettingMode controlMode, bool bUseBrake)
        {
            switch (controlMode)
            {
                // All six position presets share DI1, DI2 and DI5 and the same outputs:
                // PosServoAlarm on DO1, PosServoReady on DO2, PosServoOnLock on DO4, and None on
                // DO3 and DO5. They differ only in DI3, DI4, DI8 and DI9.
                case DIDOSettingMode.Position_Pulse:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosPulseClrDi);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosPulseGainDi);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    // Plain pulse mode leaves DI8 and DI9 without a function.
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    // The position outputs use the Pos-prefixed values, whereas the speed and
                    // torque cases below use the Spd-prefixed alarm and ready values.
                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // Step-by-step differs from the pulse preset only in DI8, which gets
                // PosStepByStepStop.
                case DIDOSettingMode.Position_StepByStep:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosPulseClrDi);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosPulseGainDi);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.PosStepByStepStop);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // MODE0, MODE1 and MODE3 fill the rows identically. They keep the pulse clear and
                // gain functions on DI3 and DI4 and put PosMultiBit1 on DI8 and PosMultiBit0 on
                // DI9.
                case DIDOSettingMode.Position_MultiFragment_MODE0:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosPulseClrDi);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosPulseGainDi);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.PosMultiBit1);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.PosMultiBit0);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // Same assignment as MODE0.
                case DIDOSettingMode.Position_MultiFragment_MODE1:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosPulseClrDi);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosPulseGainDi);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.PosMultiBit1);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.PosMultiBit0);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // MODE2 is the only position preset that drops PosPulseClrDi and PosPulseGainDi.
                // DI3 and DI4 carry PosMultiBit2 and PosMultiBit3, and DI8 and DI9 carry
                // PosMultiBit4 and PosMultiBit5, so no row here carries bit 0 or bit 1.
                case DIDOSettingMode.Position_MultiFragment_MODE2:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosMultiBit2);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosMultiBit3);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.PosMultiBit4);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.PosMultiBit5);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // Same assignment as MODE0 and MODE1.
                case DIDOSettingMode.Position_MultiFragment_MODE3:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.PosPulsePulseDi);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.PosPulseSignDi);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.PosPulseClrDi);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.PosPulseGainDi);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.PosPulseTCmdDi);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.PosMultiBit1);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.PosMultiBit0);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.PosServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.PosServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.PosServoOnLock);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.None);
                    break;
                // All speed presets put SpdSrcAVcmdSpd2, SpdSrcAVcmdSpd3, SpdVZero, SpdSrcASCPM
                // and SpdVcmdPolarity on DI1 through DI5, and they differ only in DI8 and DI9.
                case DIDOSettingMode.Speed_SourceA:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    // The speed outputs are SpdServoAlarm, SpdServoReady, None, SpdARriveAndSCOn
                    // and SpdMCOut on DO1 to DO5 in every speed preset.
                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Source B mode 0 is the only preset that gives both DI8 and DI9 a function,
                // SpdSrcB_DI_CWSpd and SpdSrcB_DI_CCW.
                case DIDOSettingMode.Speed_SourceB_MODE0:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.SpdSrcB_DI_CWSpd);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.SpdSrcB_DI_CCW);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Source B mode 1 matches Speed_SourceA row for row and leaves DI8 and DI9 as
                // None, unlike mode 0.
                case DIDOSettingMode.Speed_SourceB_MODE1:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Also identical to Speed_SourceA.
                case DIDOSettingMode.Speed_SourceAAndB:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Among the speed presets, only this one puts the PTP function on DI8, while
                // Speed_SourceAAndB leaves it unused.
                case DIDOSettingMode.Speed_SourceAOrB:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.SpdSrcAorB_PTP);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // The communication source preset matches Speed_SourceA as well, with DI8 and DI9
                // left as None.
                case DIDOSettingMode.Speed_SourceCommunacation:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.SpdVZero);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.SpdServoReady);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.SpdARriveAndSCOn);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Torque presets reuse the speed input functions except on DI3, which takes
                // TqDI_SpeedLimit instead of SpdVZero. On the outputs, DO2 becomes TqDO_ZSPD and
                // DO4 is None, while DO1 and DO5 keep SpdServoAlarm and SpdMCOut.
                case DIDOSettingMode.Torque_SourceA:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.TqDI_SpeedLimit);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.TqDO_ZSPD);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.None);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Torque source B fills the rows exactly as Torque_SourceA does.
                case DIDOSettingMode.Torque_SourceB:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.TqDI_SpeedLimit);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.TqDO_ZSPD);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.None);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Same as Torque_SourceA.
                case DIDOSettingMode.Torque_SourceAAndB:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.TqDI_SpeedLimit);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.TqDO_ZSPD);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.None);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Matches Torque_SourceA except for DI8, mirroring how Speed_SourceAOrB differs
                // from Speed_SourceA.
                case DIDOSettingMode.Torque_SourceAOrB:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.TqDI_SpeedLimit);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    // As with the speed preset of the same name, this is the only torque mode that
                    // puts SpdSrcAorB_PTP on DI8.
                    controlDI8.SetFuncVal((int)DI8StatusDefine.SpdSrcAorB_PTP);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.TqDO_ZSPD);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.None);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // Same as Torque_SourceA.
                case DIDOSettingMode.Torque_SourceCommunacation:
                    controlDI1.SetFuncVal((int)DI1StatusDefine.SpdSrcAVcmdSpd2);
                    controlDI2.SetFuncVal((int)DI2StatusDefine.SpdSrcAVcmdSpd3);
                    controlDI3.SetFuncVal((int)DI3StatusDefine.TqDI_SpeedLimit);
                    controlDI4.SetFuncVal((int)DI4StatusDefine.SpdSrcASCPM);
                    controlDI5.SetFuncVal((int)DI5StatusDefine.SpdVcmdPolarity);
                    controlDI8.SetFuncVal((int)DI8StatusDefine.None);
                    controlDI9.SetFuncVal((int)DI9StatusDefine.None);

                    controlDO1.SetFuncVal((int)DO1StatusDefine.SpdServoAlarm);
                    controlDO2.SetFuncVal((int)DO2StatusDefine.TqDO_ZSPD);
                    controlDO3.SetFuncVal((int)DO3StatusDefine.None);
                    controlDO4.SetFuncVal((int)DO4StatusDefine.None);
                    controlDO5.SetFuncVal((int)DO5StatusDefine.SpdMCOut);
                    break;
                // An unlisted mode changes none of the rows here, but the brake step below still
                // runs and sets DO3.
                default:
                    break;
            }
            // This step must follow the switch so that it overrides the None each case writes to
            // DO3; placed before the switch, the case would undo it. For example, Speed_SourceA
            // with bUseBrake true ends with BRK_OFF on DO3, and with false DO3 stays None.
            if (bUseBrake)
            {
                // BRK_OFF is only ever placed on DO3 in this view.
                controlDO3.SetFuncVal((int)DO3StatusDefine.BRK_OFF);
            }
            else
            { 
                // This rewrites None explicitly so that the default path, which skips the cases,
                // also clears DO3.
                controlDO3.SetFuncVal((int)DO3StatusDefine.None);
            }

        }

        /// <summary>
        /// Rows refresh in the same order as in InitUI, inputs first and then outputs, one call
        /// each.
        /// </summary>
        public override void ReadDIDOSetting()
        {
            controlDI1.UpdateFunctionAndLogic();
            controlDI2.UpdateFunctionAndLogic();
            controlDI3.UpdateFunctionAndLogic();
            controlDI4.UpdateFunctionAndLogic();
            controlDI5.UpdateFunctionAndLogic();
            controlDI8.UpdateFunctionAndLogic();
            controlDI9.UpdateFunctionAndLogic();

            // The output rows refresh after all seven inputs.
            controlDO1.UpdateFunctionAndLogic();
            controlDO2.UpdateFunctionAndLogic();
            controlDO3.UpdateFunctionAndLogic();
            controlDO4.UpdateFunctionAndLogic();
            controlDO5.UpdateFunctionAndLogic();
        }

        /// <summary>
        /// A new list is built on every call and holds 24 entries, two per row: first FuncitonVar,
        /// then LogicVar. Input rows come first, DI1 to DI9, followed by the outputs, so a row's
        /// function sits at index 2k and its logic at 2k+1. For example, DI9's pair sits at indices
        /// 12 and 13, and DO1's pair at 14 and 15.
        /// </summary>
        public override List<VariableInfo_Iner> GetSettingVar()
        {
            return new List<VariableInfo_Iner>()
            {
                controlDI1.FuncitonVar,controlDI1.LogicVar,
                controlDI2.FuncitonVar,controlDI2.LogicVar,
                controlDI3.FuncitonVar,controlDI3.LogicVar,
                controlDI4.FuncitonVar,controlDI4.LogicVar,
                controlDI5.FuncitonVar,controlDI5.LogicVar,
                controlDI8.FuncitonVar,controlDI8.LogicVar,
                controlDI9.FuncitonVar,controlDI9.LogicVar,

                controlDO1.FuncitonVar,controlDO1.LogicVar,
                controlDO2.FuncitonVar,controlDO2.LogicVar,
                controlDO3.FuncitonVar,controlDO3.LogicVar,
                controlDO4.FuncitonVar,controlDO4.LogicVar,
                controlDO5.FuncitonVar,controlDO5.LogicVar,
            };
        }
    }
}
