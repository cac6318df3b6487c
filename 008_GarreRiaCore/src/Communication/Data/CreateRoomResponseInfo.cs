/*
 * Shapes the create-room reply for deserialization: an envelope whose content holds a status code
 * and message, plus a data block with the room id, name and password.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class CreateRoomResponseInfo : CreateRoomInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public CreateRoomResponseContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class CreateRoomResponseContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public CreateRoomResponseContentData Data { get; set; }

        [JsonProperty(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Success requires code to be exactly the string "0" and msg exactly "ok". For example,
        /// code "0" with msg "OK", or a null code, counts as an error.
        /// </summary>
        public bool IsErrorResponse()
        {
            return !(Code == "0" && Msg == "ok");
        }
    }

    [Serializable]
    [DataContract]
    class CreateRoomResponseContentData
    {
        /// <summary>
        /// These keys match the room_id and room_pwd that JoinRoomRequestInfo sends.
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "room_id")]
        public string RoomId { get; set; }

        [JsonProperty(PropertyName = "room_name")]
        [DataMember(IsRequired = true)]
        public string RoomName { get; set; }

        [JsonProperty(PropertyName = "room_pwd")]
        [DataMember(IsRequired = true)]
        public string RoomPwd { get; set; }
    }
}
