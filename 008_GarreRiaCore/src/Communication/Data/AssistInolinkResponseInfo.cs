/*
 * Shapes the JSON reply to the assistance link request. The envelope carries content with a
 * numeric code, a msg text and a data object that holds one ip string. No member here interprets
 * the code, so a reader must check Code and Msg before trusting Data.
 */
using System;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class AssistInolinkResponseInfo: WSBasicInfo
    {
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "content")]
        public AssistInolinkResponseContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class AssistInolinkResponseContent
    {
        /// <summary>
        /// Typed as int here, while RoomMembersResponseContent holds its code as a string, so the
        /// two replies cannot share code checks.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public int Code { get; set; }
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "msg")]
        public string Msg { get; set; }
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "data")]
        public AssistInolinkResponseData Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class AssistInolinkResponseData
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "ip")]
        [DataMember(IsRequired = true)]
        public string Ip { get; set; }
    }
}
