/*
 * Models the remote debug invite message sent to an expert. The parameterless constructor
 * pre-creates the whole nested graph: content, data and two room objects. The main constructor
 * builds a fresh graph from the login and room data. Room objects default every string to empty,
 * so both room fields serialize as objects with "" values instead of null. Options is never set by
 * either constructor and serializes as null unless a caller assigns it.
 */
using GarreRia.Core.Model;
using GarreRia.Core.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class InviteExpertRequestInfo : WSBasicInfo
    {
        /// <summary>
        /// Pre-building Content, Data, Room and WebrtcRoom lets a deserializer or caller assign
        /// leaf fields without null checks; Topic and Name are still left null.
        /// </summary>
        public InviteExpertRequestInfo() 
        {
            Content = new InviteExpertContentInfo();
            Content.Data = new  InviteExpertdataInfo();
            Content.Data.Room =new InviteExpertRoomInfo();
            Content.Data.WebrtcRoom = new InviteExpertRoomInfo();
        }
        /// <summary>
        /// loginfo and roominfo must be non-null, since their members are read directly; the sender
        /// id and display name both come from loginfo.
        /// </summary>
        public InviteExpertRequestInfo(LoginDataInfo loginfo, string toWhat, RoomInfo roominfo)
        {
            From = loginfo.UserId;
            To = new List<string>() { toWhat }.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "message";
            Timestamp = Helper.GetTimestamp();
            Content = new InviteExpertContentInfo();
            Content.Topic = "remote_debug_invite";
            InviteExpertdataInfo info = new InviteExpertdataInfo();
            info.Name = loginfo.UserName;
            // Copies the room id, name and password into a new object rather than referencing
            // RoomInfo, because the wire type carries its own JSON names such as room_id.
            InviteExpertRoomInfo roominfotemp = new InviteExpertRoomInfo();
            roominfotemp.RoomId = roominfo.RoomId;
            roominfotemp.RoomName = roominfo.RoomName;
            roominfotemp.RoomPwd = roominfo.RoomPwd;
            info.Room = roominfotemp;
            // The WebRTC room is always sent empty: three "" strings, not null.
            info.WebrtcRoom = new InviteExpertRoomInfo();
            Content.Data = info;
        }

        /// <summary>
        /// Has no members of its own yet; it stays null unless a caller assigns it.
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "options")]
        public InviteExpertOptionsInfo Options { get; set; }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public InviteExpertContentInfo Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class InviteExpertOptionsInfo
    {
        public InviteExpertOptionsInfo()
        {
        }
    }

    [Serializable]
    [DataContract]
    class InviteExpertContentInfo
    {
        public InviteExpertContentInfo()
        { }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public InviteExpertdataInfo Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class InviteExpertdataInfo
    {
        //who  invite
        [JsonProperty(PropertyName = "name")]
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// main communication
        /// </summary>
        [JsonProperty(PropertyName = "room")]
        [DataMember(IsRequired = true)]
        public InviteExpertRoomInfo Room { get; set; }

        /// <summary>
        /// webrtc communication 
        /// </summary>
        [JsonProperty(PropertyName = "webrtc_room")]
        [DataMember(IsRequired = true)]
        public InviteExpertRoomInfo WebrtcRoom { get; set; }
    }

    [Serializable]
    [DataContract]
    class InviteExpertRoomInfo
    {
        /// <summary>
        /// Empty-string defaults make an unset room serialize as
        /// {"room_id":"","room_name":"","room_pwd":""} rather than with null values.
        /// </summary>
        public InviteExpertRoomInfo()
        {
            RoomId = "";
            RoomName = "";
            RoomPwd = "";
        }

        [JsonProperty(PropertyName = "room_id")]
        [DataMember(IsRequired = true)]
        public string RoomId { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "room_name")]
        public string RoomName { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "room_pwd")]
        public string RoomPwd { get; set; }
    }
}
