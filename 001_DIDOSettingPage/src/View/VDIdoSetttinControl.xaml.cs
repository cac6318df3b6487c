/*
 * Sets up sixteen virtual input rows (VDI1–VDI16) and sixteen virtual output rows (VDO1–VDO16) and
 * collects their variables. On Loaded it finds the enclosing PageView, gives each row its name,
 * two numbers and the page, and then stores the collected variables in the VDIDOValue dependency
 * property. ReadDIDOSetting asks every row to refresh its function and logic. GetSettingVar
 * returns a flat list with each row's function and logic variables, inputs first. Because the
 * Loaded handler calls InitUI before GetSettingVar, VDIDOValue is filled only after the rows have
 * been given their setup, when a PageView was found.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DIDOSettingPage.UserControl;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using InoFunctionDiagramControl.View;
using System.Collections;

namespace DIDOSettingPage.View
{
    /// <summary>
    /// Interaction logic for VDIdoSetttinControl.xaml
    /// </summary>
    public partial class VDIdoSetttinControl : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs VDIDOValue and is registered in the static constructor under the same name as the
        /// CLR wrapper, so XAML bindings to VDIDOValue reach it.
        /// </summary>
        private static readonly DependencyProperty VDIDOSettingVarsProperty;
        static VDIdoSetttinControl()
        {
            // This single list instance becomes the metadata default, so every instance that has
            // not yet set VDIDOValue returns this same list object.
            List<VariableInfo_Iner> varinfos = new List<VariableInfo_Iner>();
            // The property is registered with type List while the wrapper exposes IList, so any
            // value set must still be a List instance, or SetValue rejects it.
            VDIDOSettingVarsProperty = DependencyProperty.Register("VDIDOValue",
                  typeof(List<VariableInfo_Iner>),
                  typeof(VDIdoSetttinControl),
                  new FrameworkPropertyMetadata(varinfos), null);
        }

        public VDIdoSetttinControl()
        {
            InitializeComponent();
            // Setup waits for Loaded because the visual parent chain that FindVisualParent walks
            // is not in place during construction.
            Loaded += OnLoad;
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            InitUI();
           // Replaces the default list with a fresh 64-entry list; the dependency property system
           // tells any bound target about the change.
           VDIDOValue = GetSettingVar();
        }
        
        /// <summary>
        /// This is the CLR wrapper over VDIDOSettingVarsProperty. WPF bindings call GetValue and
        /// SetValue directly, so logic added to these accessors would not run for them.
        /// </summary>
        public IList<VariableInfo_Iner> VDIDOValue
        {
            get
            {
                return (IList<VariableInfo_Iner>)GetValue(VDIDOSettingVarsProperty);
            }
            set
            {
                SetValue(VDIDOSettingVarsProperty, value);
            }
        }
         
        private void InitUI()
        {
            PageView pageview = Helper.FindVisualParent<PageView>(this);
            // Without a PageView ancestor the rows are not set up, yet OnLoad still collects their
            // variables afterwards.
            if (pageview != null)
            {
                //digital input
                controlVDI1.Init("VDI1", 5888, 5889, pageview);
                // Each input row takes two consecutive numbers, stepping by two per row: VDI1 has
                // 5888/5889, VDI2 has 5890/5891, and so on up to VDI16 with 5918/5919.
                controlVDI2.Init("VDI2", 5890, 5891, pageview);
                controlVDI3.Init("VDI3", 5892, 5893, pageview);
                controlVDI4.Init("VDI4", 5894, 5895, pageview);
                controlVDI5.Init("VDI5", 5896, 5897, pageview);
                controlVDI6.Init("VDI6", 5898, 5899, pageview);
                controlVDI7.Init("VDI7", 5900, 5901, pageview);
                controlVDI8.Init("VDI8", 5902, 5903, pageview);
                controlVDI9.Init("VDI9", 5904, 5905, pageview);
                controlVDI10.Init("VDI10", 5906, 5907, pageview);
                controlVDI11.Init("VDI11", 5908, 5909, pageview);
                controlVDI12.Init("VDI12", 5910, 5911, pageview);
                controlVDI13.Init("VDI13", 5912, 5913, pageview);
                controlVDI14.Init("VDI14", 5914, 5915, pageview);
                controlVDI15.Init("VDI15", 5916, 5917, pageview);
                controlVDI16.Init("VDI16", 5918, 5919, pageview);

                //digital output
                controlVDO1.Init("VDO1","" ,5921, 5922, pageview);
                // The output rows also step by two, from VDO1 with 5921/5922 to VDO16 with
                // 5951/5952. 5920 is skipped between the inputs and the outputs, and each output
                // row takes an extra string argument ahead of the numbers.
                controlVDO2.Init("VDO2", "", 5923, 5924, pageview);
                controlVDO3.Init("VDO3", "", 5925, 5926, pageview);
                controlVDO4.Init("VDO4", "", 5927, 5928, pageview);
                controlVDO5.Init("VDO5", "", 5929, 5930, pageview);
                controlVDO6.Init("VDO6", "", 5931, 5932, pageview);
                controlVDO7.Init("VDO7", "", 5933, 5934, pageview);
                controlVDO8.Init("VDO8", "", 5935, 5936, pageview);
                controlVDO9.Init("VDO9", "", 5937, 5938, pageview);
                controlVDO10.Init("VDO10", "", 5939, 5940, pageview);
                controlVDO11.Init("VDO11", "", 5941, 5942, pageview);
                controlVDO12.Init("VDO12", "", 5943, 5944, pageview);
                controlVDO13.Init("VDO13", "", 5945, 5946, pageview);
                controlVDO14.Init("VDO14", "", 5947, 5948, pageview);
                controlVDO15.Init("VDO15", "", 5949, 5950, pageview);
                controlVDO16.Init("VDO16", "", 5951, 5952, pageview);
            }
        }

        /// <summary>
        /// Asks each of the 32 rows in turn to refresh its function and logic. VDIDOValue is not
        /// rebuilt here.
        /// </summary>
        public void ReadDIDOSetting()
        {
            //digital input
            controlVDI1.UpdateFunctionAndLogic();
            // The inputs are refreshed in row order, VDI1 through VDI16.
            controlVDI2.UpdateFunctionAndLogic();
            controlVDI3.UpdateFunctionAndLogic();
            controlVDI4.UpdateFunctionAndLogic();
            controlVDI5.UpdateFunctionAndLogic();
            controlVDI6.UpdateFunctionAndLogic();
            controlVDI7.UpdateFunctionAndLogic();
            controlVDI8.UpdateFunctionAndLogic();
            controlVDI9.UpdateFunctionAndLogic();
            controlVDI10.UpdateFunctionAndLogic();
            controlVDI11.UpdateFunctionAndLogic();
            controlVDI12.UpdateFunctionAndLogic();
            controlVDI13.UpdateFunctionAndLogic();
            controlVDI14.UpdateFunctionAndLogic();
            controlVDI15.UpdateFunctionAndLogic();
            controlVDI16.UpdateFunctionAndLogic();

            //digital output
            controlVDO1.UpdateFunctionAndLogic();
            // The outputs follow the inputs, VDO1 through VDO16.
            controlVDO2.UpdateFunctionAndLogic();
            controlVDO3.UpdateFunctionAndLogic();
            controlVDO4.UpdateFunctionAndLogic();
            controlVDO5.UpdateFunctionAndLogic();
            controlVDO6.UpdateFunctionAndLogic();
            controlVDO7.UpdateFunctionAndLogic();
            controlVDO8.UpdateFunctionAndLogic();
            controlVDO9.UpdateFunctionAndLogic();
            controlVDO10.UpdateFunctionAndLogic();
            controlVDO11.UpdateFunctionAndLogic();
            controlVDO12.UpdateFunctionAndLogic();
            controlVDO13.UpdateFunctionAndLogic();
            controlVDO14.UpdateFunctionAndLogic();
            controlVDO15.UpdateFunctionAndLogic();
            controlVDO16.UpdateFunctionAndLogic();
        }

        /// <summary>
        /// Builds a new list on every call with a fixed layout: for each row its FuncitonVar then
        /// its LogicVar, VDI1–VDI16 first, then VDO1–VDO16, 64 entries in all. For example, index 0
        /// is VDI1's function, index 31 is VDI16's logic and index 33 is VDO1's logic, so any code
        /// that indexes the result depends on this order.
        /// </summary>
        public List<VariableInfo_Iner> GetSettingVar()
        {
            return new List<VariableInfo_Iner>()
            {
                //digital input
                controlVDI1.FuncitonVar,
                controlVDI1.LogicVar,
                controlVDI2.FuncitonVar,
                controlVDI2.LogicVar,
                controlVDI3.FuncitonVar,
                controlVDI3.LogicVar,
                controlVDI4.FuncitonVar,
                controlVDI4.LogicVar,

                controlVDI5.FuncitonVar,
                controlVDI5.LogicVar,
                controlVDI6.FuncitonVar,
                controlVDI6.LogicVar,
                controlVDI7.FuncitonVar,
                controlVDI7.LogicVar,
                controlVDI8.FuncitonVar,
                controlVDI8.LogicVar,

                controlVDI9.FuncitonVar,
                controlVDI9.LogicVar,
                controlVDI10.FuncitonVar,
                controlVDI10.LogicVar,
                controlVDI11.FuncitonVar,
                controlVDI11.LogicVar,
                controlVDI12.FuncitonVar,
                controlVDI12.LogicVar,

                controlVDI13.FuncitonVar,
                controlVDI13.LogicVar,
                controlVDI14.FuncitonVar,
                controlVDI14.LogicVar,
                controlVDI15.FuncitonVar,
                controlVDI15.LogicVar,
                controlVDI16.FuncitonVar,
                controlVDI16.LogicVar,

                //digital output
                controlVDO1.FuncitonVar,
                controlVDO1.LogicVar,
                controlVDO2.FuncitonVar,
                controlVDO2.LogicVar,
                controlVDO3.FuncitonVar,
                controlVDO3.LogicVar,
                controlVDO4.FuncitonVar,
                controlVDO4.LogicVar,

                controlVDO5.FuncitonVar,
                controlVDO5.LogicVar,
                controlVDO6.FuncitonVar,
                controlVDO6.LogicVar,
                controlVDO7.FuncitonVar,
                controlVDO7.LogicVar,
                controlVDO8.FuncitonVar,
                controlVDO8.LogicVar,

                controlVDO9.FuncitonVar,
                controlVDO9.LogicVar,
                controlVDO10.FuncitonVar,
                controlVDO10.LogicVar,
                controlVDO11.FuncitonVar,
                controlVDO11.LogicVar,
                controlVDO12.FuncitonVar,
                controlVDO12.LogicVar,

                controlVDO13.FuncitonVar,
                controlVDO13.LogicVar,
                controlVDO14.FuncitonVar,
                controlVDO14.LogicVar,
                controlVDO15.FuncitonVar,
                controlVDO15.LogicVar,
                controlVDO16.FuncitonVar,
                controlVDO16.LogicVar,
            };
        }

        /// <summary>
        /// VDIDOValue does not raise this event, because its changes go through the dependency
        /// property system.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
       
    }
}
