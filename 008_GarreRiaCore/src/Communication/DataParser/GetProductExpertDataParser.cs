/*
 * Implements the parser interface by deserializing a response string into a GetProductExpertInfo.
 * The result is returned as a plain object that the caller must cast.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    class GetProductExpertDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<GetProductExpertInfo>(responseString);
        }
    }
}
