/*
 * Declares the registration and leave-room message shapes exchanged with the message server.
 * RegisterInfo adds a platform field to the shared envelope; the request subclass sets it to "pc",
 * and the response subclass reads it back along with a code and a message. The leave-room request
 * names a room by id, and its reply has the same code and message pair plus an empty data object.
 * Requests get a new GUID id and the current timestamp, and are addressed to "system".
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.Data
{
    [Serializable, DataContract]
    class RegisterInfo : WSBasicInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }
    }

    [Serializable, DataContract]
    class RegisterRequestInfo : RegisterInfo
    {
        /// <summary>
        /// sid is sent as content.sid under message type "regist"; MsgHandleTask passes the SID
        /// from the login data here.
        /// </summary>
        public RegisterRequestInfo(string userId,string sid)
        {
            To = new[] { "system" };
            From = userId;
            Id = Guid.NewGuid().ToString();
            Type = "regist";
            Platform = "pc";
            Content = new RegisterRequestData{Sid = sid};
            Timestamp = Helper.GetTimestamp();
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public RegisterRequestData Content { get; set; }
    }

    [Serializable, DataContract]
    class RegisterRequestData
    {
        [JsonProperty(PropertyName = "sid")]
        [DataMember(IsRequired = true)]
        public string Sid { get; set; }
    }

    /* response Data structure */

    [Serializable, DataContract]
    class RegisterResponseInfo : RegisterInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public RegisterResponseData Content { get; set; }

    }

    [Serializable, DataContract]
    class RegisterResponseData
    {
        [JsonProperty(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "msg")]
        [DataMember(IsRequired = true)]
        public string Msg { get; set; }

        /// <summary>
        /// Success needs Code exactly "0" and Msg exactly "ok". Any other value, including null,
        /// reports an error.
        /// </summary>
        public Boolean IsErrorResponse()
        {
            bool result = (Code == "0" && Msg == "ok");
            return (!result);
        }
    }

    [Serializable, DataContract]
    class LeaveRoomRequestInfo : WSBasicInfo
    {
        /// <summary>
        /// Sends type "leave_room" with the room id under content.room_id.
        /// </summary>
        public LeaveRoomRequestInfo(string userId, string roomid)
        {
            From = userId;
            To = new[] { "system" };
            Id = Guid.NewGuid().ToString();
            Type = "leave_room";
            Content = new LeaveRoomRequestContentInfo { RoomId = roomid };
            Timestamp = Helper.GetTimestamp();
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public LeaveRoomRequestContentInfo Content { get; set; }
    }

    [Serializable, DataContract]
    class LeaveRoomRequestContentInfo
    {
        [JsonProperty(PropertyName = "room_id")]
        [DataMember(IsRequired = true)]
        public string RoomId { get; set; }
    }

    [Serializable, DataContract]
    class LeaveRoomResponseInfo : WSBasicInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public LeaveRoomResponseContentInfo Content { get; set; }
    }

    [Serializable, DataContract]
    class LeaveRoomResponseContentInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public LeaveRoomResponseContentData Data { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Returns true unless both fields hold the success values "0" and "ok".
        /// </summary>
        public Boolean IsErrorResponse()
        {
            bool result = (Code == "0" && Msg == "ok");
            return (!result);
        }
    }

    /// <summary>
    /// Has no members, so the data field of a leave-room reply deserializes without carrying any
    /// values.
    /// </summary>
    [Serializable, DataContract]
    class LeaveRoomResponseContentData
    {

    }
}
