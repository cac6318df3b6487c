/*
 * Defines the request and reply for listing a room's members. The request is addressed to the
 * "system" recipient with message type "room_members", not "message", and carries only the room
 * id. The reply holds a string code, a msg and a users array with name, id, role, creator flag,
 * status and platform per member. IsErrorResponse decides success from code and msg together,
 * before Data is read. Both types derive from an empty RoomMembersInfo base.
 */
using GarreRia.Core.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// Adds no members; it only groups the request and reply under one WSBasicInfo-derived type.
    /// </summary>
    [Serializable]
    [DataContract]
    class RoomMembersInfo: WSBasicInfo
    {
    }
    [Serializable]
    [DataContract]
    class RoomMembersRequestInfo : RoomMembersInfo
    {
        public RoomMembersRequestInfo(string userId, string roomid)
        {
            From = userId;
            // Sent to the server-side "system" recipient rather than to a user id.
            To = new List<string>() { "system" }.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "room_members";
            Content = new RoomMembersRequestData();
            Content.RoomId = roomid;
            Timestamp = Helper.GetTimestamp();
        }

        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "content")]
        public RoomMembersRequestData Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class RoomMembersRequestData
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "room_id")]
        [DataMember(IsRequired = true)]
        public string RoomId { get; set; }

    }
    [Serializable]
    [DataContract]
    class RoomMembersResponseInfo : RoomMembersInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public RoomMembersResponseContent Content { get; set; }
    }
    [Serializable]
    [DataContract]
    class RoomMembersResponseContent
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "data")]
        [DataMember(IsRequired = true)]
        public RoomMembersResponseContentData Data { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "msg")]
        [DataMember(IsRequired = true)]
        public string Msg { get; set; }

        /// <summary>
        /// Success needs both exact, case-sensitive matches. For example, Code "0" with Msg "ok" is
        /// valid. Code "0" with Msg "OK", or a null Code, counts as an error.
        /// </summary>
        public bool IsErrorResponse()
        {
            bool bValid = (Code == "0" && Msg == "ok");

            return !bValid;
        }
    }

    [Serializable]
    [DataContract]
    class RoomMembersResponseContentData
    {
        /// <summary>
        /// One entry per member; the array is null if the reply omits the "users" key.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "users")]
        [DataMember(IsRequired = true)]
        public RoomMembersResponseContentDataUser[] Users { get; set; }
    }

    [Serializable]
    [DataContract]
    class RoomMembersResponseContentDataUser
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "user_name")]
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "user_id")]
        [DataMember(IsRequired = true)]
        public string UserId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "role")]
        [DataMember(IsRequired = true)]
        public string Role { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "creator")]
        [DataMember(IsRequired = true)]
        public bool Creator { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "platform")]
        [DataMember(IsRequired = true)]
        public string Platform { get; set; }
    }
}
