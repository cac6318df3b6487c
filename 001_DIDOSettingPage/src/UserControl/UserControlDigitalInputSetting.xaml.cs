/*
 * Sets up one digital input row. Init shows the row's name and stores its function and logic
 * addresses. It then looks up the variable info for each address in the page view and copies each
 * info's items into bindable lists. Finally it picks the first logic item and the function whose
 * value matches SelVal.
 */
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DIDOSettingPage.UserControl
{
    /// <summary>
    /// UserControlDigitalInputSetting.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlDigitalInputSetting : DIDOBase
    {
        public UserControlDigitalInputSetting()
        {
            this.InitializeComponent();
            
            // Pointing DataContext at the control itself lets the XAML bindings resolve against
            // this row's own properties.
            this.DataContext = this;
        }

        public void Init(string strName,int iFunAddr,int iLogicAddr,InoFunctionDiagramControl.View.PageView pageView)
        {
            DIName.Content = strName;
            this.FuncAddr = iFunAddr;
            this.LogicAddr = iLogicAddr;
            // With a null page view, only the label and the two addresses are set, and the lists
            // and selections keep whatever they held before.
            if(pageView != null)
            {
                BindingList<VariableItem_Iner> funs = new BindingList<VariableItem_Iner>();

                VarInfoFunciton = pageView.GetVarInfo(FuncAddr);
                // When the page view has no info for the function address, DIDOFunctions is not
                // replaced, so an earlier list stays in place.
                if (VarInfoFunciton != null)
                {
                    for (int n = 0; n < VarInfoFunciton.Items.Count; n++)
                    {
                        funs.Add(VarInfoFunciton.Items[n]);
                    }
                    DIDOFunctions = funs;
                }

                BindingList<VariableItem_Iner> logs = new BindingList<VariableItem_Iner>();

                VarInfoLogic = pageView.GetVarInfo(LogicAddr);
                if (VarInfoLogic != null)
                {
                    for (int n = 0; n < VarInfoLogic.Items.Count; n++)
                    {
                        logs.Add(VarInfoLogic.Items[n]);
                    }
                    DIDOLogic = logs;
                    // The logic selection defaults to the first item, and an empty list leaves
                    // SelectLogic unchanged.
                    if(DIDOLogic.Count>0)
                    {
                        SelectLogic = DIDOLogic[0];
                    }
                }

                if(DIDOFunctions != null)
                {
                    // List.Find returns null when no item's ItemVal equals SelVal, so
                    // SelectFunction becomes null in that case rather than keeping its old value.
                    SelectFunction = DIDOFunctions.ToList().Find(obj => obj.ItemVal == SelVal);
                }
            }
        }
    }
}
