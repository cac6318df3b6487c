/*
 * Builds one editable row for each address in a fixed table by reading that address's variable
 * info and current value from the page. IsValid later copies the edited row values back into those
 * same variable objects and publishes them as SettingVars. Rows are built only when a page is
 * given. Otherwise Fragments stays null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DriverInstallationWizard.Pages;
using InoFunctionDiagramControl.Interface;
namespace DriverInstallationWizard.ViewModel.PositonMode{
    /// <summary>
    /// 分段点设置VM
    /// </summary>
    internal class FragmentSettingViewModel : ViewModelWizardBase{
        private readonly ObservableCollection<FregmentModel> _lstFragment;
        /// <summary>
        /// The order of this table sets the row order in Fragments. Each entry is passed as a
        /// string to GetVariableInfo and as an int to ValueOfSettingVar.
        /// </summary>
        private readonly int[] _arrFragmentAddr =
            new[]{
                4364,4366,4367,4368,4369,
                4371,4372,4373,4374,4376,
                4377,4378,4379,4381,4382,
                4383,4384,4386,4387,4388,
                4389,4391,4392,4393,4394,
                4396,4397,4398,4399,4401,
                4402,4403,4404,4406,4407,
                4408,4409,4411,4412,4413,
                4414,4416,4417,4418,4419,
                4421,4422,4423,4424,4426,
                4427,4428,4429,4431,4432,
                4433,4434,4436,4437,4438,
                4439,4441,4442,4443};
        /// <summary>
        /// Holds the same VariableInfo_Iner objects the rows were built from, so IsValid can write
        /// edited values into them.
        /// </summary>
        Collection<VariableInfo_Iner> _lstVar = new BindingList<VariableInfo_Iner>();
        public FragmentSettingViewModel(BasePage basePage){
            this._basePage = basePage;
            if (basePage != null){
                _lstFragment = new ObservableCollection<FregmentModel>();
                for (int i = 0; i < _arrFragmentAddr.Length; i++){
                    int addr = _arrFragmentAddr[i];
                    var temp = basePage.GetVariableInfo(addr.ToString());
                    // The current value must be stored on the variable before the row is built,
                    // because FregmentModel copies CurentVal only in its constructor.
                    temp.CurentVal = basePage.ValueOfSettingVar(addr);
                    FregmentModel fragment = new FregmentModel(temp);
                    _lstFragment.Add(fragment);
                    _lstVar.Add(temp);
                }
            }
        }

        /// <summary>
        /// 碎片集合
        /// </summary>
        public ObservableCollection<FregmentModel> Fragments { get { return _lstFragment; } }
        /// <summary>
        /// Writes each row's value back to the variable with the same address, then gives
        /// SettingVars a copy of the whole list, so the next Clear leaves _lstVar whole. Range
        /// limits are already enforced by the CurrentVal setter.
        /// </summary>
        public override bool IsValid(){
            SettingVars.Clear();
            foreach (var fragment in Fragments){
                // Rows are matched to variables by Addr. A row whose address is not found is
                // skipped and keeps its variable's old value.
                var temp = _lstVar.ToList().Find(obj => obj.Addr == fragment.Addr);
                if (temp != null)
                    temp.CurentVal = fragment.CurrentVal;
            }
            SettingVars = new Collection<VariableInfo_Iner>(_lstVar.ToList());
            return true;
        }
    }
}
