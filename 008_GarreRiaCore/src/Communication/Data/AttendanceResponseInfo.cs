/*
 * Describes the reply to an attendance message, whose content carries "code" and "msg" strings
 * that IsErrorResponse turns into a pass or fail verdict.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class AttendanceResponseInfo : WSBasicInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public AttendanceResponseContent Content { get; set; }

    }

    [Serializable]
    [DataContract]
    internal class AttendanceResponseContent
    {
        [JsonProperty(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "msg")]
        [DataMember(IsRequired = true)]
        public string Msg { get; set; }


        public bool IsErrorResponse()
        {
            // Both matches are exact and case-sensitive: code "0" with msg "ok" passes, while "0"
            // with "OK", or a null code, counts as an error.
            bool bRet = (Code == "0" && Msg == "ok");
            return !bRet;
        }

    }

}
