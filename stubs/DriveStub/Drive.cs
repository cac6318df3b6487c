// Stand-in for the servo drive behind the host: the host hands 006's MainControl an
// IManageWindowInterop that reads and writes the drive's variables; this one keeps them in memory.
// Each variable is described by the file given to the constructor (variables.txt beside it): one
// line per address, or per group of addresses sharing a description, with the fields
// "addresses | name | min | max | starting value | unit | options"; a "#" in the name becomes the
// address's place in its group (1, 2, ...), each option is "value name" or a bare value (named
// "function value"), options are separated by ";", and lines starting with "#" are comments.
// Each value is the file's starting value until written or downloaded. An address the file
// doesn't list is named by its address, reads 0 at first, and has limits 0..65535 and no options.
// SaveVarsLocal writes one "address value" line per variable to the file it is given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using JalnoNia.Interop;

namespace DriveStub
{
    public class Drive : IManageWindowInterop
    {
        private readonly Dictionary<string, double> _values = new Dictionary<string, double>();
        private readonly Dictionary<string, VariableInfo> _infos = new Dictionary<string, VariableInfo>();

        /// <summary>
        /// Reads the variable descriptions from descriptionPath.
        /// </summary>
        public Drive(string descriptionPath)
        {
            foreach (string line in File.ReadAllLines(descriptionPath))
            {
                string[] fields = line.Split('|');
                if (line.StartsWith("#") || fields.Length < 7)
                {
                    continue;
                }
                List<VariableItem> items = new List<VariableItem>();
                foreach (string option in fields[6].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = option.Trim().Split(new[] { ' ' }, 2);
                    VariableItem item = new VariableItem();
                    item.ItemVal = Number(parts[0]);
                    item.ItemName = parts.Length > 1 ? parts[1] : "function " + parts[0];
                    items.Add(item);
                }
                string[] addresses = fields[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < addresses.Length; i++)
                {
                    VariableInfo info = new VariableInfo();
                    info.Addr = int.Parse(addresses[i], CultureInfo.InvariantCulture);
                    info.Name = fields[1].Trim().Replace("#", (i + 1).ToString(CultureInfo.InvariantCulture));
                    info.MinVal = Number(fields[2]);
                    info.MaxVal = Number(fields[3]);
                    info.DefaultVal = Number(fields[4]);
                    info.UnitName = fields[5].Trim();
                    info.Items = items.ToArray();
                    _infos[addresses[i]] = info;
                    _values[addresses[i]] = info.DefaultVal;
                }
            }
        }

        private static double Number(string text)
        {
            return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }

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
            VariableInfo info;
            if (!_infos.TryGetValue(varAddress, out info))
            {
                int.TryParse(varAddress, out info.Addr);
                info.Name = varAddress;
                info.MinVal = 0;
                info.MaxVal = 65535;
                info.UnitName = "";
                info.Items = new VariableItem[0];
            }
            info.CurrentVal = GetVarValue(varAddress);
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
