/*
 * Parses a pushed string into DebugRoomNotificationInfo through Helper.DeserializeJsonString and
 * returns it as object, so callers cast it to that type.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 调试室通知推送数据解析器。
    /// </summary>
    internal class DebugRoomNotificationDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<DebugRoomNotificationInfo>(responseString);
        }
    }
}
