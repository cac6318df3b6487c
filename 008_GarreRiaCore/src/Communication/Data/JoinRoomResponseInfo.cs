/*
 * Shapes the join-room reply: an envelope whose content holds code, msg and a data object. The
 * data object declares no members, so any fields the server sends under "data" are not kept.
 */
using System;
using System.Runtime.Serialization;
using GarreRia.Core.Utility;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class JoinRoomResponseInfo : JoinRoomInfo
    {
        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public JoinRoomResponseContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class JoinRoomResponseContent
    {
        [JsonProperty(PropertyName = "data")]
        [DataMember(IsRequired = true)]
        public JoinRoomResponseContentData Data { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Only code "0" together with msg "ok" counts as success; any other pair, including nulls,
        /// is an error.
        /// </summary>
        public bool IsErrorResponse()
        {
            return !(Code == "0" && Msg == "ok");
        }
    }

    [Serializable]
    [DataContract]
    class JoinRoomResponseContentData
    {

    }
}
