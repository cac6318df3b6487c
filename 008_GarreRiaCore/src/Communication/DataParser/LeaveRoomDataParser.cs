/*
 * Implements IDataParser by deserializing a JSON reply into LeaveRoomResponseInfo through
 * Helper.DeserializeJsonString, returned as object.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    class LeaveRoomDataParser : IDataParser
    {

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<LeaveRoomResponseInfo>(responseString);
        }
    }
}
