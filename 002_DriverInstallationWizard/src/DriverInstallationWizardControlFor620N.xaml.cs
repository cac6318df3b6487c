/*
 * Runs the 620N installation wizard as a tab control. Each step reports its applied variables
 * through OnNotifyApplyed, which stores the list in _dicStepSettingVar and hands it to that step's
 * *_ChangeApply handler. The handler turns the variables into save entries under the tab's header
 * text, replaces that category in SaveParamPageItem and, except for the last step, selects the
 * next tab. The constructor registers every category before any step can apply. The encoder step
 * also decides whether the motor encoder tab is shown or is applied empty and skipped.
 */
using InoFunctionDiagramControl;
using InoFunctionDiagramControl.Interface;
using DIDOSettingPage.Define;
using DriverInstallationWizard.Models;
using DriverInstallationWizard.Pages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using int16 = System.Int16;
using int32 = System.Int32;
using int64 = System.Int64;
using uint16 = System.UInt16;
using uint32 = System.UInt32;
using uint64 = System.UInt64;

namespace DriverInstallationWizard
{
    /// <summary>
    /// DriverInstallationWizardControlFor620N.xaml 的交互逻辑
    /// </summary>
    public partial class DriverInstallationWizardControlFor620N : BasePage
    {
        readonly Dictionary<string, Uri> _allViews = new Dictionary<string, Uri>();
        /// <summary>
        /// Latest variable list applied for each step. The stored collection is the same object
        /// that is passed to the step's handler, so the variable the encoder handler appends also
        /// ends up in the stored list.
        /// </summary>
        private Dictionary<StepType, Collection<VariableInfo_Iner>> _dicStepSettingVar = new Dictionary<StepType, Collection<VariableInfo_Iner>>();
        public DriverInstallationWizardControlFor620N(int intLanguageLCID)
        {
            // Only LCIDs 2052 and 2057 load a language file; any other value loads none. Loading
            // happens before InitializeComponent builds the tabs.
            if (intLanguageLCID == 2052)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/zh-cn.xaml");
            }
            else if (intLanguageLCID == 2057)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/en-us.xaml");
            }
            InitializeComponent();

            // Categories are keyed by each tab's header text, so their names follow whatever
            // strings the tabs were built with. The handlers look up the same Header strings later
            // to remove and re-add each step's entries.
            SaveParamPageItem.AddCategory(EncodeSetting.Header.ToString());
            SaveParamPageItem.AddCategory(MotorEncodeSetting.Header.ToString());
            SaveParamPageItem.AddCategory(StopModeSetting.Header.ToString());
            SaveParamPageItem.AddCategory(BrakResistorSetting.Header.ToString());
            SaveParamPageItem.AddCategory(CheckLine.Header.ToString());
        }

        /// <summary>
        /// Handles the encoder step. It appends the variable at 512, set to 9, to the list if it is
        /// found, saves the list, and then uses the value at 3840 to choose between showing the
        /// motor encoder tab and skipping it.
        /// </summary>
        public void EncodeSetting_ChangeApply(Collection<VariableInfo_Iner> arrVar)
        {
            //=============================== 换之前保存 ================================
            string category = EncodeSetting.Header.ToString();

            VariableInfo_Iner var = GetVarInfo(512);
            // GetVarInfo's result is changed in place: its CurentVal becomes 9, and it is saved
            // under the encoder category together with the page's own variables.
            if (var != null)
            {
                var.CurentVal = 9;
                arrVar.Add(var);
            }

            Collection<CFunParam> tempParamList = ToSaveParamLst(category, arrVar);


            //更新参数列表
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(tempParamList);

            // The motor encoder tab builds its wizard when it shows: the external encoder pages
            // follow any position feedback (3840) other than the motor's own encoder (0).
            foreach (var stepVar in arrVar)
            {
                // If 3840 appears more than once, the last match sets the flag. If it is absent,
                // the flag keeps its previous value.
                if (stepVar.Addr == 3840)
                {
                    MotorEncodeSettinItem.IsUseFullClosedLoop = stepVar.CurentVal != 0;
                }
            }

            // Saves before moving to the next step's tab. With the motor's own encoder the motor
            // encoder step has no page, so it is applied here with no variables and goes on.
            if (MotorEncodeSettinItem.IsUseFullClosedLoop)
            {
                MainTabcontrol.SelectedItem = this.MotorEncodeSetting;
            }
            else
            {
                // This call goes back through OnNotifyApplyed, which stores the empty list and
                // runs MotorEncoderSetting_ChangeApply. That saves an empty motor encoder category
                // and selects the stop mode tab.
                OnNotifyApplyed(StepType.Step_MotorEncoderSetting, new Collection<VariableInfo_Iner>());
            }
        }

        /// <summary>
        /// Saves the motor encoder variables under that tab's header and selects the stop mode tab.
        /// It is reached from the motor encoder page, or with an empty list when the encoder step
        /// skips the tab.
        /// </summary>
        public void MotorEncoderSetting_ChangeApply(Collection<VariableInfo_Iner> arrVar)
        {
            //=============================== 换之前保存 ================================
            string category = MotorEncodeSetting.Header.ToString();

            Collection<CFunParam> tempParamList = ToSaveParamLst(category, arrVar);


            //更新参数列表
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(tempParamList);
            MainTabcontrol.SelectedItem = this.StopModeSetting;
        }

        /// <summary>
        /// Saves the stop mode variables and selects the braking resistor tab.
        /// </summary>
        public void StopModeSetting_ChangeApply(Collection<VariableInfo_Iner> arrVar)
        {
            //=============================== 换之前保存 ================================
            string category = StopModeSetting.Header.ToString();

            Collection<CFunParam> tempParamList = ToSaveParamLst(category, arrVar);


            //更新参数列表
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(tempParamList);
            MainTabcontrol.SelectedItem = this.BrakResistorSetting;
        }

        /// <summary>
        /// Saves the braking resistor variables and selects the CheckLine tab, the last category
        /// registered by the constructor.
        /// </summary>
        public void BrakingResistorSetting_ChangeApply(Collection<VariableInfo_Iner> arrVar)
        {
            //=============================== 换之前保存 ================================
            string category = BrakResistorSetting.Header.ToString();

            Collection<CFunParam> tempParamList = ToSaveParamLst(category, arrVar);


            //更新参数列表
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(tempParamList);
            MainTabcontrol.SelectedItem = this.CheckLine;
        }

        /// <summary>
        /// Saves under the CheckLine header and selects no further tab. Three step types end up
        /// here, so whichever of them applies last replaces the others' entries in this one
        /// category.
        /// </summary>
        public void DIDOSetting_ChangeApply(Collection<VariableInfo_Iner> arrVar)
        {
            //=============================== 换之前保存 ================================
            string category = CheckLine.Header.ToString();

            Collection<CFunParam> tempParamList = ToSaveParamLst(category, arrVar);


            //更新参数列表
            SaveParamPageItem.Remove(category);
            SaveParamPageItem.Add(tempParamList);
        }


        /// <summary>
        /// One save entry per variable. Name holds the category and FunDesc the variable's name. An
        /// empty list yields no entries, so the category ends up empty.
        /// </summary>
        public Collection<CFunParam> ToSaveParamLst(string strCategory, Collection<VariableInfo_Iner> arrVar)
        {
            Collection<CFunParam> tempParamList = new Collection<CFunParam>();
            CFunParam tempParam;
            // Entries keep the input order. A null arrVar throws here, because foreach needs an
            // instance.
            foreach (var IteratorStepVar in arrVar)
            {
                tempParam = new CFunParam();

                tempParam.Name = strCategory;
                tempParam.FunDesc = IteratorStepVar.Name;
                tempParam.CurentVal = IteratorStepVar.CurentVal;
                tempParam.Addr = IteratorStepVar.Addr;

                tempParamList.Add(tempParam);
            }
            return tempParamList;
        }
        /// <summary>
        /// Records the step's list and routes it to that step's handler. Step types not named in
        /// the switch are stored but trigger no save and no tab change.
        /// </summary>
        public override void OnNotifyApplyed(StepType enType, Collection<VariableInfo_Iner> lstVar)
        {
            // When a step applies again, the collection stored earlier is cleared before the new
            // one takes its place.
            if (_dicStepSettingVar.ContainsKey(enType))
            {
                _dicStepSettingVar[enType].Clear();
                _dicStepSettingVar[enType] = lstVar;
            }
            else
            {
                _dicStepSettingVar.Add(enType, lstVar);
            }
            switch (enType)
            {
                case StepType.Step_EncodeSetting:
                    this.EncodeSetting_ChangeApply(_dicStepSettingVar[enType]);
                    break;
                case StepType.Step_MotorEncoderSetting:
                    this.MotorEncoderSetting_ChangeApply(_dicStepSettingVar[enType]);
                    break;
                case StepType.Step_StopModeSetting:
                    this.StopModeSetting_ChangeApply(_dicStepSettingVar[enType]);
                    break;
                case StepType.Step_BrakingResistorSetting:
                    this.BrakingResistorSetting_ChangeApply(_dicStepSettingVar[enType]);
                    break;
                case StepType.Step_DIDOSetting:
                // These three step types share one handler and therefore one save category.
                case StepType.Step_ControlModeSetting:
                case StepType.Step_InfoParamSetting:
                    this.DIDOSetting_ChangeApply(_dicStepSettingVar[enType]);
                    break;
            }
        }

        private void MainTabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }


    }
}
