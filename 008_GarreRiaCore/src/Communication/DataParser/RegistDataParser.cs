/*
 * Implements IDataParser for registration replies by deserializing the JSON string as
 * RegisterResponseInfo; callers cast the returned object back.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Utility;
using GarreRia.Core.Interface;

namespace GarreRia.Core.Communication.DataParser
{
    internal class RegistDataParser : IDataParser
    {
        #region IDataParser Members

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<RegisterResponseInfo>(responseString);
        }

        #endregion
    }
}
