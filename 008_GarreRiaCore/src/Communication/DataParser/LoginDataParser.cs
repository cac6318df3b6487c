/*
 * Deserializes a login reply into LogResponseInfo through Helper.DeserializeJsonString, returned
 * as object for IDataParser callers to cast.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.DataParser
{
    /// <summary>
    /// 登录数据解析
    /// </summary>
    class LoginDataParser : IDataParser
    {
        #region IDataParser Members

        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<LogResponseInfo>(responseString);
        }

        #endregion
    }
}
