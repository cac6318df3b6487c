/*
 * Builds the outgoing create-room message. The constructor fills every envelope field: the given
 * user as sender, a single "system" recipient, a fresh GUID id, type "create_room", platform "pc"
 * and the current timestamp. It nests the given role, with an empty room name, in the content
 * object.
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
    class CreateRoomRequestInfo : CreateRoomInfo
    {
        public CreateRoomRequestInfo(string userId, string roleInfo)
            : base()
        {
            From = userId;
            var to = new List<string> { "system" };
            To = to.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "create_room";
            Platform = "pc";
            Content = new CreateRoomRequestData() { RoomName = "", Role = roleInfo };
            Timestamp = Helper.GetTimestamp();
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public CreateRoomRequestData Content { get; set; }
    }

    /// <summary>
    /// Serialized under "content" with the snake_case keys room_name and role.
    /// </summary>
    [Serializable]
    [DataContract]
    class CreateRoomRequestData
    {
        [JsonProperty(PropertyName = "room_name")]
        [DataMember(IsRequired = true)]
        public string RoomName { get; set; }

        [JsonProperty(PropertyName = "role")]
        [DataMember(IsRequired = true)]
        public string Role { get; set; }
    }
}
