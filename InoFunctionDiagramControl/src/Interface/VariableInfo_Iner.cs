using System.Collections.ObjectModel;

namespace InoFunctionDiagramControl.Interface
{
    /// <summary>
    /// A drive variable as the pages see it: address, limits, current value and its named values.
    /// </summary>
    public class VariableInfo_Iner
    {
        public string Name { get; set; }

        public int Addr { get; set; }

        public double CurentVal { get; set; }

        public double MinVal { get; set; }

        public double MaxVal { get; set; }

        public double DefaultVal { get; set; }

        public int Precision { get; set; }

        public string UnitName { get; set; }

        public Collection<VariableItem_Iner> Items { get; set; }
    }
}
