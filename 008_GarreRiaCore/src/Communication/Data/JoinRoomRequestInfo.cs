/*
 * Builds the outgoing join-room message. The constructor sets the sender, a single "system"
 * recipient, a fresh GUID id, type "join_room" and the current timestamp. It packs the room id,
 * password and role into the content object. Unlike the create-room request, it sets no platform.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarreRia.Core.Utility;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class JoinRoomRequestInfo : JoinRoomInfo
    {
        public JoinRoomRequestInfo(string userId, string roomId, string roomPwd, string roleInfo)
            : base()
        {
            From = userId;
            var to = new List<string> { "system" };
            To = to.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "join_room";
            // Arguments are stored as given; null or empty values are not checked here.
            Content = new JoinRoomRequestData() { RoomId = roomId, RoomPwd = roomPwd, Role = roleInfo };
            Timestamp = Helper.GetTimestamp();
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public JoinRoomRequestData Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class JoinRoomRequestData
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "room_id")]
        public string RoomId { get; set; }

        [JsonProperty(PropertyName = "room_pwd")]
        [DataMember(IsRequired = true)]
        public string RoomPwd { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "role")]
        public string Role { get; set; }
    }
}
