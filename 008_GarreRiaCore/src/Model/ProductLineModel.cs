/*
 * Plain holder for one product line: manufacturer, code and name, with no behavior.
 */
namespace GarreRia.Core.Model
{
    /// <summary>
    /// 产品线。
    /// </summary>
    internal class ProductLineModel
    {
        public int Manufacturer { get; set; }

        public int ProductLineCode { get; set; }

        public string ProductLineName { get; set; }
    }
}
