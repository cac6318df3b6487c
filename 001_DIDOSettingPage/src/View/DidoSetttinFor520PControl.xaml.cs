/*
 * Lays out a fixed set of eight digital input rows and five digital output rows. InitUI gives each
 * row its labels and a pair of addresses. ReadDIDOSetting asks every row to refresh its function
 * and logic. GetSettingVar gathers each row's function and logic variables into one list in a
 * fixed order. A null page view leaves every row without labels or addresses. DigitalFunction is a
 * small bindable item holding a name, a value and an on flag.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// DidoSetttinFor520PControl.xaml 的交互逻辑
    /// </summary>
    public partial class DidoSetttinFor520PControl : DIDOSettingPage.UserControl.DIDOSettingBase
    {
        public DidoSetttinFor520PControl()
        {
            this.InitializeComponent();

            this.DataContext = this;

            this.Loaded += OnLoad;
        }

        void OnLoad(object sender, RoutedEventArgs e)
        {

        }

        public override void InitUI(PageView pageView)
        {
            if(pageView != null)
            {
                // Each input row takes a function address followed by a logic address, for example
                // 770 and 771 for DI1, and consecutive rows step by 2.
                controlDI1.Init("DI1 9",770,771, pageView);
                controlDI2.Init("DI2 10", 772, 773, pageView);
                controlDI3.Init("DI3 34", 774, 775, pageView);
                controlDI4.Init("DI4 8", 776, 777, pageView);
                controlDI5.Init("DI5 33", 778, 779, pageView);
                controlDI6.Init("DI6 32", 780, 781, pageView);
                controlDI8.Init("DI8 30", 784, 785, pageView);
                controlDI9.Init("DI9 12", 786, 787, pageView);

                // Output rows take a separate label for each of their two terminals. Their address
                // pairs start at 1024 and step by 2 in the same way as the input rows.
                controlDO1.Init("7 DO1+", "6 DO1-", 1024, 1025, pageView);
                controlDO2.Init("5 DO2+", "4 DO2-", 1026, 1027, pageView);
                controlDO3.Init("3 DO3+", "2 DO3-", 1028, 1029, pageView);
                controlDO4.Init("1 DO4+", "26 DO4-", 1030, 1031, pageView);
                controlDO5.Init("28 DO5+", "27 DO5-", 1032, 1033, pageView);
            }
        }

        public override void ResetUI(DIDOSettingPage.Define.DIDOSettingMode controlMode, bool bUseBrake)
        {
        }

        public override void ReadDIDOSetting()
        {
            // Rows refresh one after another in the same order as InitUI sets them up.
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
            controlDO4.UpdateFunctionAndLogic();
            controlDO5.UpdateFunctionAndLogic();
        }

        public override List<VariableInfo_Iner> GetSettingVar()
        {
            // The list ends up with 26 entries, function then logic for each row: the eight inputs
            // first, then the five outputs. Code that reads it by position depends on this order.
            List<VariableInfo_Iner> listData = new List<VariableInfo_Iner>();


            listData.Add(controlDI1.FuncitonVar);
            listData.Add(controlDI1.LogicVar);

            listData.Add(controlDI2.FuncitonVar);
            listData.Add(controlDI2.LogicVar);

            listData.Add(controlDI3.FuncitonVar);
            listData.Add(controlDI3.LogicVar);

            listData.Add(controlDI4.FuncitonVar);
            listData.Add(controlDI4.LogicVar);

            listData.Add(controlDI5.FuncitonVar);
            listData.Add(controlDI5.LogicVar);

            listData.Add(controlDI6.FuncitonVar);
            listData.Add(controlDI6.LogicVar);

            listData.Add(controlDI8.FuncitonVar);
            listData.Add(controlDI8.LogicVar);

            listData.Add(controlDI9.FuncitonVar);
            listData.Add(controlDI9.LogicVar);

            listData.Add(controlDO1.FuncitonVar);
            listData.Add(controlDO1.LogicVar);

            listData.Add(controlDO2.FuncitonVar);
            listData.Add(controlDO2.LogicVar);

            listData.Add(controlDO3.FuncitonVar);
            listData.Add(controlDO3.LogicVar);

            listData.Add(controlDO4.FuncitonVar);
            listData.Add(controlDO4.LogicVar);

            listData.Add(controlDO5.FuncitonVar);
            listData.Add(controlDO5.LogicVar);

            return listData;
        }
    }


    /// <summary>
    /// Only IsOn raises PropertyChanged, so changes to FuncName or CurVal are not pushed to bound
    /// views.
    /// </summary>
    public class DigitalFunction : INotifyPropertyChanged
    {
        public string FuncName { get; set; }

        public int CurVal { get; set; }

        /// <summary>
        /// Writing this public field directly bypasses the IsOn setter, so no change notification
        /// is raised.
        /// </summary>
        public bool _isOn;

        public bool IsOn
        {
            get { return _isOn; }
            set
            {
                _isOn = value;
                OnPropertyChanged("IsOn");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising the event when nothing has subscribed.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }



    
}
