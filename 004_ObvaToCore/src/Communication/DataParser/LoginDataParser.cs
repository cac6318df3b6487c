/*
 * Turns a login reply's JSON text into a LogResponseInfo, returned as object for the caller to
 * cast.
 */
using ObvaTo.Core.Communication.Data;
using ObvaTo.Core.Interface;
using ObvaTo.Core.Utility;

namespace ObvaTo.Core.Communication.DataParser
{
    internal class LoginDataParser : IDataParser
    {
        public object ParseResponseString(string responseString)
        {
            return Helper.DeserializeJsonString<LogResponseInfo>(responseString);
        }
    }
}
