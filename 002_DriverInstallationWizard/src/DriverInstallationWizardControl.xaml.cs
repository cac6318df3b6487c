using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard
{
    /// <summary>
    /// The wizard of the drives without their own: control mode, parameters (the speed, position
    /// or torque wizard, which ParamSetting picks by the control mode), DI/DO and saving.
    /// </summary>
    public partial class DriverInstallationWizardControl : BasePage
    {
        public DriverInstallationWizardControl(int intLanguageLCID)
        {
            // 2052 loads zh-cn.xaml, 2057 loads en-us.xaml, as the 620N wizard does.
            if (intLanguageLCID == 2052)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/zh-cn.xaml");
            }
            else if (intLanguageLCID == 2057)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/en-us.xaml");
            }
            InitializeComponent();

            SaveParamPageItem.AddCategory(ControlModeSetting.Header.ToString());
            SaveParamPageItem.AddCategory(ParamSetting.Header.ToString());
            SaveParamPageItem.AddCategory(DIDOSetting.Header.ToString());
        }

        /// <summary>
        /// Replaces the step's category in the save list with its variables and shows the next tab.
        /// </summary>
        public override void OnNotifyApplyed(StepType enType, Collection<VariableInfo_Iner> lstVar)
        {
            TabItem tab = null;
            TabItem next = null;
            switch (enType)
            {
                case StepType.Step_ControlModeSetting:
                    tab = ControlModeSetting;
                    next = ParamSetting;
                    break;
                case StepType.Step_InfoParamSetting:
                    tab = ParamSetting;
                    next = DIDOSetting;
                    break;
                case StepType.Step_DIDOSetting:
                    tab = DIDOSetting;
                    next = SaveParam;
                    break;
                default:
                    return;
            }
            string category = tab.Header.ToString();
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(ToSaveParamLst(category, lstVar));
            MainTabcontrol.SelectedItem = next;
        }

        /// <summary>
        /// One save entry per variable, under the step's category.
        /// </summary>
        private static Collection<CFunParam> ToSaveParamLst(string strCategory, IEnumerable<VariableInfo_Iner> arrVar)
        {
            Collection<CFunParam> tempParamList = new Collection<CFunParam>();
            foreach (var stepVar in arrVar)
            {
                tempParamList.Add(new CFunParam { Name = strCategory, FunDesc = stepVar.Name, CurentVal = stepVar.CurentVal, Addr = stepVar.Addr });
            }
            return tempParamList;
        }
    }
}
