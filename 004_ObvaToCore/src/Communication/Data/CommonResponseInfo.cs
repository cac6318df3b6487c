/*
 * Holds the error code and message shared by service replies and decides whether a reply reports a
 * failure.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ObvaTo.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class CommonResponseInfo
    {

        [JsonProperty(PropertyName = "errCode")]
        [DataMember(IsRequired = true)]
        public string ErrCode { get; set; }

        [JsonProperty(PropertyName = "errMsg")]
        [DataMember(IsRequired = true)]
        public string ErrMsg { get; set; }


        public bool IsErrorResponse()
        {
            // Success needs both code "0" and message "ok"; any other pair, including null fields,
            // counts as an error.
            var noError = ErrCode == "0" && ErrMsg == "ok";
            return !noError;
        }
    }
}
