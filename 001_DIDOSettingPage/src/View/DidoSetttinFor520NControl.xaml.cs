/*
 * Binds the 520N DI/DO panel's terminal controls to drive parameters, refreshes them from the
 * drive and gathers their variables for saving. InitUI hands each control a label, its function
 * and logic addresses and the page. ReadDIDOSetting then asks each control to update, and
 * GetSettingVar collects the two variables each control exposes.
 */
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DidoSetttinFor520NControl.xaml 的交互逻辑
    /// </summary>
    public partial class DidoSetttinFor520NControl : DIDOSettingBase
    {
        public DidoSetttinFor520NControl()
        {
            InitializeComponent();
            // The XAML binds to this control's own members.
            this.DataContext = this;
        }

        /// <summary>
        /// The terminals the 520N monitor shows: DI1 to DI6, DI8, DI9 and DO1 to DO3, each with its
        /// function address and the logic address after it. With a null pageView nothing is bound.
        /// </summary>
        public override void InitUI(PageView pageView)
        {
            if (pageView != null)
            {
                // Each address pair matches InOutFunctionUiControllerBase: DI1's function at 770
                // and its logic at 771.
                controlDI1.Init("DI1 9", 770, 771, pageView);
                controlDI2.Init("DI2 10", 772, 773, pageView);
                controlDI3.Init("DI3 34", 774, 775, pageView);
                controlDI4.Init("DI4 8", 776, 777, pageView);
                controlDI5.Init("DI5 33", 778, 779, pageView);
                controlDI6.Init("DI6 32", 780, 781, pageView);
                // No DI7 control is bound; DI8 uses 784 and 785, which 770 + 2×7 gives for n = 8.
                controlDI8.Init("DI8 30", 784, 785, pageView);
                controlDI9.Init("DI9 12", 786, 787, pageView);

                // DO controls take two labels, one for the + end and one for the − end, before the
                // function address (1024 for DO1) and its logic address.
                controlDO1.Init("7 DO1+", "6 DO1-", 1024, 1025, pageView);
                controlDO2.Init("5 DO2+", "4 DO2-", 1026, 1027, pageView);
                controlDO3.Init("3 DO3+", "2 DO3-", 1028, 1029, pageView);
            }
        }

        public override void ReadDIDOSetting()
        {
            // Refreshed in the same order InitUI binds them: DI1 to DI9, then DO1 to DO3.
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
        /// Function then logic for each terminal, in the order InitUI binds them.
        /// </summary>
        public override List<VariableInfo_Iner> GetSettingVar()
        {
            // A new list on each call, with 22 entries: two for each of the 11 terminals.
            return new List<VariableInfo_Iner>()
            {
                controlDI1.FuncitonVar, controlDI1.LogicVar,
                controlDI2.FuncitonVar, controlDI2.LogicVar,
                controlDI3.FuncitonVar, controlDI3.LogicVar,
                controlDI4.FuncitonVar, controlDI4.LogicVar,
                controlDI5.FuncitonVar, controlDI5.LogicVar,
                controlDI6.FuncitonVar, controlDI6.LogicVar,
                controlDI8.FuncitonVar, controlDI8.LogicVar,
                controlDI9.FuncitonVar, controlDI9.LogicVar,

                controlDO1.FuncitonVar, controlDO1.LogicVar,
                controlDO2.FuncitonVar, controlDO2.LogicVar,
                controlDO3.FuncitonVar, controlDO3.LogicVar,
            };
        }
    }
}
