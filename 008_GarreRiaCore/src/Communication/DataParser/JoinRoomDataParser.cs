/*
 * Turns a join-room reply string into a JoinRoomResponseInfo via the JSON helper, returned as
 * object for the caller to cast.
 */
using GarreRia.Core.Interface;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser 
{
    class JoinRoomDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return  Helper.DeserializeJsonString<JoinRoomResponseInfo>(responseString);
        }
    }
}
