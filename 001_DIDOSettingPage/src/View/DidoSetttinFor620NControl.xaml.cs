/*
 * Configuration panel for eight DI rows (DI1 to DI6, DI8, DI9) and three DO rows, each tied to a
 * function register and a logic register. InitUI is where the rows receive their labels, addresses
 * and the PageView. ResetUI puts default function selections on the rows, ReadDIDOSetting asks
 * each row to refresh, and GetSettingVar returns every row's function and logic variables. A row
 * added to the XAML has to be added to all four methods.
 */
using DIDOSettingPage.UserControl;
using System.Windows;
using DIDOSettingPage.Define;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DidoSetttinFor620NControl.xaml 的交互逻辑
    /// </summary>
    public partial class DidoSetttinFor620NControl : DIDOSettingBase
    {
        public DidoSetttinFor620NControl()
        {
            InitializeComponent();
            // DataContext is the control itself so the XAML binds to its own members.
            this.DataContext = this;

            this.Loaded += OnLoad;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// With a null PageView no row receives its label, addresses or PageView.
        /// </summary>
        public override void InitUI(PageView pageView)
        {
            if (pageView != null)
            {
                controlDI1.Init("DI1 9", InOutFunctionUiControllerBase.DI1_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI1_LOGIC_ADRR, pageView);
                controlDI2.Init("DI2 10", InOutFunctionUiControllerBase.DI2_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI2_LOGIC_ADRR, pageView);
                controlDI3.Init("DI3 34", InOutFunctionUiControllerBase.DI3_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI3_LOGIC_ADRR, pageView);
                controlDI4.Init("DI4 8", InOutFunctionUiControllerBase.DI4_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI4_LOGIC_ADRR, pageView);
                controlDI5.Init("DI5 33", InOutFunctionUiControllerBase.DI5_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI5_LOGIC_ADRR, pageView);
                controlDI6.Init("DI6 32", InOutFunctionUiControllerBase.DI6_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI6_LOGIC_ADRR, pageView);
                controlDI8.Init("DI8 30", InOutFunctionUiControllerBase.DI8_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI8_LOGIC_ADRR, pageView);
                controlDI9.Init("DI9 12", InOutFunctionUiControllerBase.DI9_FUNCTION_ADRR, InOutFunctionUiControllerBase.DI9_LOGIC_ADRR, pageView);

                // DO rows take separate labels for the + and - terminals.
                controlDO1.Init("7 DO1+", "6 DO1-", InOutFunctionUiControllerBase.DO1_FUNCTION_ADRR, InOutFunctionUiControllerBase.DO1_LOGIC_ADRR, pageView);
                controlDO2.Init("5 DO2+", "4 DO2-", InOutFunctionUiControllerBase.DO2_FUNCTION_ADRR, InOutFunctionUiControllerBase.DO2_LOGIC_ADRR, pageView);
                controlDO3.Init("3 DO3+", "2 DO3-", InOutFunctionUiControllerBase.DO3_FUNCTION_ADRR, InOutFunctionUiControllerBase.DO3_LOGIC_ADRR, pageView);
            }
        }

        /// <summary>
        /// Loads default function selections: DI1 external sensor, DI2 reference point, DI8
        /// emergency stop, DI9 pause, and none for the other rows.
        /// </summary>
        public override void ResetUI(DIDOSettingMode controlMode, bool bUseBrake)
        {
            controlDI1.SetFuncVal((int)DIDOConstVariable.FUNC_EXT_SENSOR_INPUT);
            controlDI2.SetFuncVal((int)DIDOConstVariable.FUNC_REFERENCE_POINT_POSITION);
            controlDI3.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDI4.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDI5.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDI6.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDI8.SetFuncVal((int)DIDOConstVariable.FUNC_EMERGENCY_STOP);
            controlDI9.SetFuncVal((int)DIDOConstVariable.FUNC_PAUSE);

            controlDO1.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDO2.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            controlDO3.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);

            // DO3 is first set to FUNC_NONE above and then set again here, so its final value
            // depends only on bUseBrake: true gives FUNC_ZERO_SPEED_SIGNAL, false gives FUNC_NONE.
            if (bUseBrake)
            {
                controlDO3.SetFuncVal((int)DIDOConstVariable.FUNC_ZERO_SPEED_SIGNAL);
            }
            else
            {
                controlDO3.SetFuncVal((int)DIDOConstVariable.FUNC_NONE);
            }
        }

        /// <summary>
        /// Each row pulls its function and logic values through UpdateFunctionAndLogic, DI rows
        /// first, then DO rows.
        /// </summary>
        public override void ReadDIDOSetting()
        {
            controlDI1.UpdateFunctionAndLogic();
            controlDI2.UpdateFunctionAndLogic();
            controlDI3.UpdateFunctionAndLogic();
            controlDI4.UpdateFunctionAndLogic();
            controlDI5.UpdateFunctionAndLogic();
            controlDI6.UpdateFunctionAndLogic();
            controlDI8.UpdateFunctionAndLogic();
            controlDI9.UpdateFunctionAndLogic();

            controlDO1.UpdateFunctionAndLogic();
            controlDO2.UpdateFunctionAndLogic();
            controlDO3.UpdateFunctionAndLogic();
        }

        /// <summary>
        /// Returns 22 entries, a function variable then a logic variable for each of the 11 rows,
        /// in the order DI1 to DI6, DI8, DI9, then DO1 to DO3. A row not yet set up by InitUI
        /// contributes whatever its FuncitonVar and LogicVar hold.
        /// </summary>
        public override List<VariableInfo_Iner> GetSettingVar()
        {
            return new List<VariableInfo_Iner>(){ controlDI1.FuncitonVar , controlDI1.LogicVar,
                                             controlDI2.FuncitonVar , controlDI2.LogicVar,
                                             controlDI3.FuncitonVar , controlDI3.LogicVar,
                                             controlDI4.FuncitonVar , controlDI4.LogicVar,
                                             controlDI5.FuncitonVar , controlDI5.LogicVar,
                                             controlDI6.FuncitonVar , controlDI6.LogicVar,
                                             controlDI8.FuncitonVar , controlDI8.LogicVar,
                                             controlDI9.FuncitonVar , controlDI9.LogicVar,

                                             controlDO1.FuncitonVar , controlDO1.LogicVar,
                                             controlDO2.FuncitonVar , controlDO2.LogicVar,
                                             controlDO3.FuncitonVar , controlDO3.LogicVar
                                            };
        }
    }
}
