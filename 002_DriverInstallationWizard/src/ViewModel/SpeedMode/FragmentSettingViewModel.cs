using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DriverInstallationWizard.Pages;
using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl.Interface;

namespace DriverInstallationWizard.ViewModel.SpeedMode
{
    /// <summary>
    /// 多段速度设置VM: one editable row per segment parameter of the multi-segment speed command.
    /// </summary>
    internal class FragmentSettingViewModel : ViewModelWizardBase
    {
        private readonly ObservableCollection<FregmentModel> _lstFragment;
        /// <summary>
        /// Parameter addresses of the speed segments; no file gives them. Their order sets the
        /// row order of Fragments and _lstVar.
        /// </summary>
        private readonly int[] _arrFragmentAddr =
            new[]{
                4628,4629,4630, 4631,4632,4633, 4634,4635,4636, 4637,4638,4639,
                4640,4641,4642, 4643,4644,4645, 4646,4647,4648, 4649,4650,4651,
                4652,4653,4654, 4655,4656,4657, 4658,4659,4660, 4661,4662,4663,
                4664,4665,4666, 4667,4668,4669, 4670,4671,4672, 4673,4674,4675};
        Collection<VariableInfo_Iner> _lstVar = new BindingList<VariableInfo_Iner>();

        public FragmentSettingViewModel(BasePage basePage)
        {
            this._basePage = basePage;
            _lstFragment = new ObservableCollection<FregmentModel>();
            // Without a base page no rows are built.
            if (basePage != null)
            {
                for (int i = 0; i < _arrFragmentAddr.Length; i++)
                {
                    int addr = _arrFragmentAddr[i];
                    var temp = basePage.GetVariableInfo(addr.ToString());
                    // The row shows the value an earlier step set, else the drive's.
                    temp.CurentVal = basePage.ValueOfSettingVar(addr);
                    _lstFragment.Add(new FregmentModel(temp));
                    _lstVar.Add(temp);
                }
            }
        }

        /// <summary>
        /// 分段集合
        /// </summary>
        public ObservableCollection<FregmentModel> Fragments { get { return _lstFragment; } }

        /// <summary>
        /// Writes each row's value back to the variable with the same address and queues every
        /// segment variable. Range limits are already enforced by the CurrentVal setter.
        /// </summary>
        public override bool IsValid()
        {
            SettingVars.Clear();
            foreach (var fragment in Fragments)
            {
                var temp = _lstVar.FirstOrDefault(obj => obj.Addr == fragment.Addr);
                if (temp != null)
                    temp.CurentVal = fragment.CurrentVal;
            }
            foreach (var temp in _lstVar)
            {
                SettingVars.Add(temp);
            }
            return true;
        }
    }
}
