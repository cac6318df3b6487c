/*
 * Maps a debug-room notification onto nested classes: the message content holds a topic string and
 * a data object, and the data object holds an array of users, each with name, id, role, creator
 * flag, status and platform. Every member carries both a Newtonsoft JSON name and a required
 * data-contract member, so the same shape serves either serializer.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class DebugRoomNotificationInfo : WSBasicInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public DebugRoomNotificationContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    internal class DebugRoomNotificationContent
    {
        [JsonProperty(PropertyName = "data")]
        [DataMember(IsRequired = true)]
        public DebugRoomNotificationContentData Data { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }
    }

    [Serializable]
    [DataContract]
    internal class DebugRoomNotificationContentData
    {
        /// <summary>
        /// Each array element maps one JSON object under "users", using the snake_case keys given
        /// in the class below, such as "user_name" and "user_id".
        /// </summary>
        [JsonProperty(PropertyName = "users")]
        [DataMember(IsRequired = true)]
        public DebugRoomNotificationContentDataUser[] Users { get; set; }
    }

    [Serializable]
    [DataContract]
    internal class DebugRoomNotificationContentDataUser
    {
        [JsonProperty(PropertyName = "user_name")]
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "user_id")]
        [DataMember(IsRequired = true)]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "role")]
        [DataMember(IsRequired = true)]
        public string Role { get; set; }

        /// <summary>
        /// Creator is read as a JSON boolean, unlike the string fields around it.
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "creator")]
        public bool Creator { get; set; }

        [JsonProperty(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }
    }
}
