/*
 * Deserializes a room members reply into RoomMembersResponseInfo through
 * Helper.DeserializeJsonString, returned as object for callers to cast.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 车间成员数据解析
    /// </summary>
    class RoomMembersDataParser : IDataParser
    {
        #region IDataParser Members

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<RoomMembersResponseInfo>(responseString);
        }

        #endregion
    }
}
