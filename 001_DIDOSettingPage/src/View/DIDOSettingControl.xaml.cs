/*
 * Configures nine digital-input (DI) and five digital-output (DO) channel controls on this page,
 * each exposing a function variable and a logic variable. InitUI binds every control to its
 * caption text, two consecutive integers and the shared PageView. ResetUI then writes a preset
 * function value into each control for the chosen control mode, and the brake flag decides DO3
 * last. ReadDIDOSetting asks all fourteen controls to refresh their function and logic, and
 * GetSettingVar hands out their variables in a fixed order. ResetUI, ReadDIDOSetting and
 * GetSettingVar do not check whether InitUI has run.
 */
using DIDOSettingPage.Define;
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DIDOSettingControl.xaml 的交互逻辑
    /// </summary>
    public partial class DIDOSettingControl : DIDOSettingPage.UserControl.DIDOSettingBase
    {
        /// <summary>
        /// The overridden members come from DIDOSettingBase; the visual layout comes from the XAML
        /// half of this partial class.
        /// </summary>
        public DIDOSettingControl()
        {
            // InitializeComponent loads the XAML and assigns the named controlDI1 to controlDI9
            // and controlDO1 to controlDO5 fields. Every other member here reads those fields, so
            // this call must stay first.
            InitializeComponent();

            // OnLoad has an empty body, so loading the page sets nothing up; channels are bound
            // only through InitUI.
            this.Loaded += OnLoad;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {        
        }
        /// <summary>
        /// Binds each channel control to its caption text, a pair of consecutive integers and the
        /// PageView. The integers rise by two per channel: DI1 gets 770 and 771, DI2 gets 772 and
        /// 773, and so on up to DI9 with 786 and 787. The outputs start a separate run at 1024 and
        /// 1025 for DO1 and end at 1032 and 1033 for DO5.
        /// </summary>
        public override void InitUI(PageView pageView)
        {
            // With a null PageView the whole body is skipped, no control is initialised, and no
            // error is raised.
            if(pageView != null)
            {
                // Each input control takes a single caption, while each output below takes two.
                this.controlDI1.Init("DI1 9", 770, 771, pageView);
                this.controlDI2.Init("DI2 10", 772, 773, pageView);
                this.controlDI3.Init("DI3 34", 774, 775, pageView);
                this.controlDI4.Init("DI4 8", 776, 777, pageView);
                this.controlDI5.Init("DI5 33", 778, 779, pageView);
                this.controlDI6.Init("DI6 32", 780, 781, pageView);
                this.controlDI7.Init("DI7 31", 782, 783, pageView);
                this.controlDI8.Init("DI8 30", 784, 785, pageView);
                this.controlDI9.Init("DI9 12", 786, 787, pageView);

                // The two captions of each output end in "+" and "-" respectively, followed by the
                // output's own integer pair.
                this.controlDO1.Init("7 DO1+", "6 DO1-", 1024, 1025, pageView);
                this.controlDO2.Init("5 DO2+", "4 DO2-", 1026, 1027, pageView);
                this.controlDO3.Init("3 DO3+", "2 DO3-", 1028, 1029, pageView);
                this.controlDO4.Init("1 DO4+", "26 DO4-", 1030, 1031, pageView);
                this.controlDO5.Init("28 DO5+", "27 DO5-", 1032, 1033, pageView);
            }
        }
        /// <summary>
        /// Overwrites the function value of every channel with the preset for controlMode, then
        /// sets DO3 from bUseBrake. The switch has no default, so a mode that is not listed leaves
        /// every channel except DO3 unchanged.
        /// </summary>
        public override void ResetUI(DIDOSettingMode controlMode, bool bUseBrake)
        {
            // Some values are shared by all cases: DI1 is 14, DI2 is 15, DI5 is 1 and DO1 is 1.
            // DI4 is 2 everywhere except Position_MultiFragment_MODE2, where it is 28. The mode
            // family picks DO2, DO4 and DO5: position cases use 5, 11 and 0, speed cases use 4, 3
            // and 11, and torque cases use 18, 0 and 11. DI3 also follows the family: 13 for
            // position (27 in MODE2), 26 for speed and 25 for torque.
            switch (controlMode)
            {
                // Position_Pulse leaves DI6 to DI9 at 0. Position_StepByStep below differs from it
                // only by setting DI6 to 20.
                case DIDOSettingMode.Position_Pulse:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(13);  //极限输入
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;

                case DIDOSettingMode.Position_StepByStep:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(13);  //极限输入
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(20);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;

                // MODE0, MODE1 and MODE3 write identical values, with DI6 set to 28 and DI7 set to
                // 27; MODE2 is the one that differs.
                case DIDOSettingMode.Position_MultiFragment_MODE0:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(13);  //极限输入
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(28);
                    this.controlDI7.SetFuncVal(27);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;
                case DIDOSettingMode.Position_MultiFragment_MODE1:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(13);  //极限输入
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(28);
                    this.controlDI7.SetFuncVal(27);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;

                // MODE2 moves 27 and 28 onto DI3 and DI4 instead of DI7 and DI6, and fills DI6 to
                // DI9 with 6, 7, 8 and 9. As a result, DI3 and DI4 lose the 13 and 2 used by the
                // other position cases.
                case DIDOSettingMode.Position_MultiFragment_MODE2:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(27);
                    this.controlDI4.SetFuncVal(28); 
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(6);  
                    this.controlDI7.SetFuncVal(7);
                    this.controlDI8.SetFuncVal(8);
                    this.controlDI9.SetFuncVal(9);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;
                case DIDOSettingMode.Position_MultiFragment_MODE3:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(13);  //极限输入
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(28);
                    this.controlDI7.SetFuncVal(27);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(5); //速度到达
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(11);
                    this.controlDO5.SetFuncVal(0);
                    break;
                // Speed_SourceA, Speed_SourceB_MODE1, Speed_SourceAAndB and
                // Speed_SourceCommunacation write the same values, and all of them leave DI6 to
                // DI9 at 0.
                case DIDOSettingMode.Speed_SourceA:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);
                    break;
                // Among the speed cases only this one uses DI6 to DI9, setting them to 6, 7, 8 and
                // 9 just as Position_MultiFragment_MODE2 does.
                case DIDOSettingMode.Speed_SourceB_MODE0:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(6);
                    this.controlDI7.SetFuncVal(7);
                    this.controlDI8.SetFuncVal(8);
                    this.controlDI9.SetFuncVal(9);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);
                    break;

                case DIDOSettingMode.Speed_SourceB_MODE1:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);
                    break;
                case DIDOSettingMode.Speed_SourceAAndB:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);

                    break;
                // This case matches the other speed cases except for DI6, which takes 4.
                case DIDOSettingMode.Speed_SourceAOrB:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(4);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);
                    break;
                case DIDOSettingMode.Speed_SourceCommunacation:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(26);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(4); //到达满匀速
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(3);
                    this.controlDO5.SetFuncVal(11);
                    break;

                // These four torque modes share one body with identical values. Only
                // Torque_SourceAOrB has its own case.
                case DIDOSettingMode.Torque_SourceA:
                case DIDOSettingMode.Torque_SourceAAndB:
                case DIDOSettingMode.Torque_SourceCommunacation:
                case DIDOSettingMode.Torque_SourceB:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(25);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(0);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(18); //转矩限制
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(0);
                    this.controlDO5.SetFuncVal(11);
                    break;
                // This case is the same as the shared torque body above except that DI6 is 4,
                // mirroring how Speed_SourceAOrB differs from its family.
                case DIDOSettingMode.Torque_SourceAOrB:
                    this.controlDI1.SetFuncVal(14); //检定模式:电机保持励磁
                    this.controlDI2.SetFuncVal(15);  //急停
                    this.controlDI3.SetFuncVal(25);
                    this.controlDI4.SetFuncVal(2);  //脉冲输入
                    this.controlDI5.SetFuncVal(1);  //方向输入
                    this.controlDI6.SetFuncVal(4);
                    this.controlDI7.SetFuncVal(0);
                    this.controlDI8.SetFuncVal(0);
                    this.controlDI9.SetFuncVal(0);

                    this.controlDO1.SetFuncVal(1); //Servo On
                    this.controlDO2.SetFuncVal(18); //转矩限制
                    //取消制动解除输出
                    this.controlDO3.SetFuncVal(0);
                    this.controlDO4.SetFuncVal(0);
                    this.controlDO5.SetFuncVal(11);
                    break;
            }
            // This runs after the switch for every mode, including unlisted ones, so the DO3 value
            // written by each case is always replaced. With bUseBrake true DO3 ends at 9;
            // otherwise it ends at 0. For example, Position_Pulse with bUseBrake true leaves DO3
            // at 9 even though its case wrote 0. Any per-mode DO3 choice therefore has to be made
            // here rather than inside the cases.
            if (bUseBrake)
            {
                this.controlDO3.SetFuncVal(9);
            }
            else
            {
                this.controlDO3.SetFuncVal(0);
            }

        }
        /// <summary>
        /// Calls UpdateFunctionAndLogic on each of the fourteen controls, inputs DI1 to DI9 first
        /// and then outputs DO1 to DO5. It takes no mode and returns nothing, so its effect is
        /// whatever those calls change inside each control.
        /// </summary>
        public override void ReadDIDOSetting()
        {
            this.controlDI1.UpdateFunctionAndLogic();
            this.controlDI2.UpdateFunctionAndLogic();
            this.controlDI3.UpdateFunctionAndLogic();
            this.controlDI4.UpdateFunctionAndLogic();
            this.controlDI5.UpdateFunctionAndLogic();
            this.controlDI6.UpdateFunctionAndLogic();
            this.controlDI7.UpdateFunctionAndLogic();
            this.controlDI8.UpdateFunctionAndLogic(); 
            this.controlDI9.UpdateFunctionAndLogic();

            this.controlDO1.UpdateFunctionAndLogic();
            this.controlDO2.UpdateFunctionAndLogic();
            this.controlDO3.UpdateFunctionAndLogic();
            this.controlDO4.UpdateFunctionAndLogic();
            this.controlDO5.UpdateFunctionAndLogic();
        }

        /// <summary>
        /// Builds a new list of 28 entries, two per control, with each control's FuncitonVar
        /// followed by its LogicVar. The order is DI1 to DI9 and then DO1 to DO5. For example,
        /// index 0 is DI1's FuncitonVar, index 19 is DO1's LogicVar and index 27 is DO5's LogicVar.
        /// </summary>
        public override List<VariableInfo_Iner> GetSettingVar()
        {
            // Adding, removing or reordering a channel here shifts every later index, so any
            // consumer that reads entries by position must be changed along with it.
            return new List<VariableInfo_Iner>{
                    this.controlDI1.FuncitonVar,this.controlDI1.LogicVar, 
                    this.controlDI2.FuncitonVar,this.controlDI2.LogicVar,  
                    this.controlDI3.FuncitonVar,this.controlDI3.LogicVar, 
                    this.controlDI4.FuncitonVar, this.controlDI4.LogicVar, 
                    this.controlDI5.FuncitonVar, this.controlDI5.LogicVar, 
                    this.controlDI6.FuncitonVar, this.controlDI6.LogicVar,
                    this.controlDI7.FuncitonVar, this.controlDI7.LogicVar, 
                    this.controlDI8.FuncitonVar,this.controlDI8.LogicVar,
                    this.controlDI9.FuncitonVar,this.controlDI9.LogicVar,

                    this.controlDO1.FuncitonVar,this.controlDO1.LogicVar,
                    this.controlDO2.FuncitonVar,this.controlDO2.LogicVar,
                    this.controlDO3.FuncitonVar,this.controlDO3.LogicVar,
                    this.controlDO4.FuncitonVar, this.controlDO4.LogicVar,
                    this.controlDO5.FuncitonVar, this.controlDO5.LogicVar, 
            };
        }
    }
}
