/*
 * Implements IDataParser by deserializing a JSON reply into InteractiveCommandDataInfo through
 * Helper's camel-case settings, returned as object.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Model;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    class InteractiveCommandDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<InteractiveCommandDataInfo>(responseString);
        }
    }
}
