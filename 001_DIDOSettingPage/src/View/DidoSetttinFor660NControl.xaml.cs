/*
 * Lays out the DI/DO setting panel for one drive model with five digital inputs and three digital
 * outputs, each handled by its own child control. InitUI gives each child its label text and a
 * pair of adjacent variable addresses, function first and then logic, starting at 770 for inputs
 * and 1024 for outputs. ReadDIDOSetting asks every child to refresh its function and logic.
 * GetSettingVar gathers both variables of every child so they can be downloaded together.
 */
using DIDOSettingPage.Define;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DidoSetttinFor660NControl.xaml 的交互逻辑
    /// </summary>
    public partial class DidoSetttinFor660NControl : UserControl.DIDOSettingBase
    {
        public DidoSetttinFor660NControl()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        void OnLoad(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A null PageView leaves all child controls uninitialised.
        /// </summary>
        public override void InitUI(PageView pageView)
        {
            if (pageView != null)
            {
                controlDI1.Init("DI1 10", 770, 771, pageView);
                controlDI2.Init("DI2 9", 772, 773, pageView);
                controlDI3.Init("DI3 8", 774, 775, pageView);
                controlDI4.Init("DI4 7", 776, 777, pageView);
                controlDI5.Init("DI5 11", 778, 779, pageView);

                // Each output takes two terminal labels, and its addresses continue the
                // function-then-logic pairing from 1024.
                controlDO1.Init("1 DO1+", "6 DO1-", 1024, 1025, pageView);
                controlDO2.Init("3 DO2+", "2 DO2-", 1026, 1027, pageView);
                controlDO3.Init("5 DO3+", "4 DO3-", 1028, 1029, pageView);
            }
        }

        /// <summary>
        /// Neither the mode nor the brake flag changes this panel.
        /// </summary>
        public override void ResetUI(DIDOSettingMode controlMode, bool bUseBrake)
        {
        }

        public override void ReadDIDOSetting()
        {
            controlDI1.UpdateFunctionAndLogic();
            controlDI2.UpdateFunctionAndLogic();
            controlDI3.UpdateFunctionAndLogic();
            controlDI4.UpdateFunctionAndLogic();
            controlDI5.UpdateFunctionAndLogic();

            controlDO1.UpdateFunctionAndLogic();
            controlDO2.UpdateFunctionAndLogic();
            controlDO3.UpdateFunctionAndLogic();
        }

        public override List<VariableInfo_Iner> GetSettingVar()
        {
            // Returns sixteen variables in a fixed order: DI1 to DI5, then DO1 to DO3, with each
            // child's function variable before its logic variable.
            return new List<VariableInfo_Iner>() {
                                                    controlDI1.FuncitonVar,
                                                    controlDI1.LogicVar,
                                                    controlDI2.FuncitonVar,
                                                    controlDI2.LogicVar,
                                                    controlDI3.FuncitonVar,
                                                    controlDI3.LogicVar,
                                                    controlDI4.FuncitonVar,
                                                    controlDI4.LogicVar,
                                                    controlDI5.FuncitonVar,
                                                    controlDI5.LogicVar,
                                                     controlDO1.FuncitonVar,
                                                    controlDO1.LogicVar,
                                                    controlDO2.FuncitonVar,
                                                    controlDO2.LogicVar,
                                                    controlDO3.FuncitonVar,
                                                    controlDO3.LogicVar

            };
        }
    }
}
