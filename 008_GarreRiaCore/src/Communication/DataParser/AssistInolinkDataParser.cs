/*
 * Parses a response string into AssistInolinkResponseInfo through Helper.DeserializeJsonString and
 * returns it as object, so callers cast it to that type.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 协助连接信息响应数据解析器。
    /// </summary>
    internal class AssistInolinkDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<AssistInolinkResponseInfo>(responseString);
        }
    }
}
