/*
 * Parses a pushed string into AssistanceExpertDataInfo through Helper.DeserializeJsonString and
 * returns it as object, so callers cast it to that type.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 专家协助推送数据解析器。
    /// </summary>
    internal class AssistanceExpertDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<AssistanceExpertDataInfo>(responseString);
        }
    }
}
