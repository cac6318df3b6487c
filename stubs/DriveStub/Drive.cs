// Stand-in for the servo drive behind the host: the host hands 006's MainControl an
// IManageWindowInterop that reads and writes the drive's variables; this one keeps them in memory.
// Each value is what was last written or downloaded, 0 before. GetVarInfo gives the address as
// the name, wide limits and an empty Items array. SaveVarsLocal writes one "address value" line
// per variable to the file it is given.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using JalnoNia.Interop;

namespace DriveStub
{
    public class Drive : IManageWindowInterop
    {
        private readonly Dictionary<string, double> _values = new Dictionary<string, double>();

        public double GetVarValue(string varAddress)
        {
            double value;
            return _values.TryGetValue(varAddress, out value) ? value : 0;
        }

        public bool WriteVarValue(string varAddress, double value)
        {
            _values[varAddress] = value;
            return true;
        }

        public double ReadVarValue(string varAddress)
        {
            return GetVarValue(varAddress);
        }

        public VariableInfo GetVarInfo(string varAddress)
        {
            VariableInfo info = new VariableInfo();
            int.TryParse(varAddress, out info.Addr);
            info.Name = varAddress;
            info.CurrentVal = GetVarValue(varAddress);
            info.MinVal = int.MinValue;
            info.MaxVal = int.MaxValue;
            info.UnitName = "";
            info.Items = new VariableItem[0];
            return info;
        }

        public void SaveVarsLocal(string strFilePath, ref VariableInfo[] arrVars)
        {
            using (StreamWriter writer = new StreamWriter(strFilePath))
            {
                foreach (VariableInfo var in arrVars)
                {
                    writer.WriteLine(var.Addr.ToString(CultureInfo.InvariantCulture) + " " + var.CurrentVal.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public void DownloadVars(ref VariableInfo[] arrVars)
        {
            foreach (VariableInfo var in arrVars)
            {
                _values[var.Addr.ToString(CultureInfo.InvariantCulture)] = var.CurrentVal;
            }
        }
    }
}
