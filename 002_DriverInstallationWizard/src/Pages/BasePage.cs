using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DIDOSettingPage.Define;
using DriverInstallationWizard.Define;
using InoFunctionDiagramControl.Interface;
using InoFunctionDiagramControl.View;

namespace DriverInstallationWizard.Pages
{
    /// <summary>
    /// The page a wizard host is built on. It carries what one step decides for the later steps
    /// (control mode, DI/DO mode, brake, encoder resolution, gear rate) and the variables the
    /// steps monitor.
    /// </summary>
    public class BasePage : PageView
    {
        private readonly List<string> _lstBindVar = new List<string>();
        private readonly object _lockBindVars = new object();

        /// <summary>
        /// Set by the control mode step; ParamSetting picks the parameter wizard from it.
        /// </summary>
        public ParamSettingType ControlModeType { get; set; }

        /// <summary>
        /// Set with the control mode; the DI/DO panels assign their default functions from it.
        /// </summary>
        public DIDOSettingMode DIDOMode { get; set; }

        public bool IsUseBrake { get; set; }

        /// <summary>
        /// Encoder pulses per turn. 2^20 until the encoder step sets it; the gear ratio pages copy
        /// it when they are built.
        /// </summary>
        public int EncoderResolution { get; set; } = 1 << 20;

        /// <summary>
        /// Electronic gear ratio (numerator / denominator) stored by the position wizards.
        /// </summary>
        public double GearRate { get; set; }

        /// <summary>
        /// The value an earlier step set for the address, as kept by SaveParamPage; otherwise the
        /// value read from the drive.
        /// </summary>
        public double ValueOfSettingVar(int address)
        {
            double value;
            if (SaveParamPage.DicAllSettingVal.TryGetValue(address, out value))
            {
                return value;
            }
            return ReadVal(address);
        }

        /// <summary>
        /// The item whose ItemVal equals the address's value (ValueOfSettingVar). The first item
        /// when none matches; null for an empty or missing list.
        /// </summary>
        public VariableItem_Iner GetSelectValue(Collection<VariableItem_Iner> items, int address)
        {
            if (items == null || items.Count == 0)
            {
                return null;
            }
            double value = ValueOfSettingVar(address);
            foreach (var item in items)
            {
                if (Math.Abs(item.ItemVal - value) < 0.00001)
                {
                    return item;
                }
            }
            return items[0];
        }

        /// <summary>
        /// False for the drive modules without analog inputs and outputs, the same rule that
        /// decides DidoManageControl.IsHaveAIAO.
        /// </summary>
        public bool IsSupportAIAO()
        {
            if (ProductLineID == 13 && (ProductModuleID == 268 || ProductModuleID == 264 || ProductModuleID == 269 || ProductModuleID == 777 || ProductModuleID == 780 || ProductModuleID == 270 || ProductModuleID == 273 || ProductModuleID == 274 || ProductModuleID == 263 || ProductModuleID == 778))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A step hands over the variables it set. The base keeps nothing; each host overrides it.
        /// </summary>
        public virtual void OnNotifyApplyed(StepType enType, Collection<VariableInfo_Iner> lstVar)
        {
        }

        /// <summary>
        /// Returns a copy taken under the lock, so the host can enumerate it while a step adds or
        /// removes entries.
        /// </summary>
        public override IList<string> GetBindingVariableIdCollection()
        {
            lock (_lockBindVars)
            {
                return new List<string>(_lstBindVar);
            }
        }

        public void AddBindVar(string strAddr)
        {
            // Duplicates are kept, and RemoveVar drops only the first matching entry.
            lock (_lockBindVars) _lstBindVar.Add(strAddr);
        }

        public void RemoveVar(string strAddr)
        {
            lock (_lockBindVars) _lstBindVar.Remove(strAddr);
        }
    }
}
