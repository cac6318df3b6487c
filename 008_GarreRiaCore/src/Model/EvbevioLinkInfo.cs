/*
 * Holds one destination address string and nothing else.
 */
namespace GarreRia.Core.Model
{
    internal class EvbevioLinkInfo
    {
        public string DestAddress { get; set; }
    }
}
