/*
 * Sets up one digital-output row with two terminal labels, plus a function list and a logic list
 * copied from the variable info that the enclosing PageView holds at two addresses. After the
 * lists are filled, Init preselects the first logic entry and the function entry whose value
 * equals SelVal, so the function shown depends on SelVal at the moment Init runs.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.Utility;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.UserControl
{
    /// <summary>
    /// UserControlDigitalOutputSetting.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlDigitalOutputSetting : DIDOBase
    {
        public UserControlDigitalOutputSetting()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += new RoutedEventHandler(OnLoad);
        }

        void OnLoad(object sender, RoutedEventArgs e)
        {
            var page = InoFunctionDiagramControl.Utility.Helper.FindVisualParent<InoFunctionDiagramControl.View.PageView>(this);
        }

        /// <summary>
        /// Without a PageView only the labels and addresses are set. When GetVarInfo returns null
        /// for an address, the matching list and selection keep their earlier values, so a repeated
        /// Init can leave old data in place.
        /// </summary>
        public void Init(string strName1, string strName2, int iFunAddr, int iLogicAddr, InoFunctionDiagramControl.View.PageView pageView)
        {
            DOName1.Content = strName1;
            DOName2.Content = strName2;
            FuncAddr = iFunAddr;
            LogicAddr = iLogicAddr;
            if (pageView != null)
            {
                var listFunctions = new BindingList<VariableItem_Iner>();

                VarInfoFunciton = pageView.GetVarInfo(FuncAddr);
                if (VarInfoFunciton != null)
                {
                    for (int i = 0; i < VarInfoFunciton.Items.Count; ++i)
                    {
                        listFunctions.Add(VarInfoFunciton.Items[i]);
                    }
                    DIDOFunctions = listFunctions;
                }
                var listLogic = new BindingList<VariableItem_Iner>();
                VarInfoLogic = pageView.GetVarInfo(LogicAddr);
                if (VarInfoLogic != null)
                {
                    for (int i = 0; i < VarInfoLogic.Items.Count; ++i)
                    {
                        listLogic.Add(VarInfoLogic.Items[i]);
                    }
                    DIDOLogic = listLogic;
                    // An empty logic list leaves SelectLogic unchanged.
                    if (DIDOLogic.Count != 0)
                    {
                        SelectLogic = DIDOLogic.ElementAt(0);
                    }
                }

                if (DIDOFunctions != null)
                {

                    // Find returns null when no item's value equals SelVal, and that clears
                    // SelectFunction; for example, with SelVal 3 and item values 0, 1 and 2,
                    // nothing is selected.
                    var resOBj = DIDOFunctions.ToList().Find(obj => (double)obj.ItemVal == SelVal);
                    SelectFunction = resOBj;
                }
            }
        }
    }
}
