/*
 * Builds the attendance message a user sends: the constructor fills every WSBasicInfo field
 * itself, so a caller gives only the user id and a status string. Content serializes under the key
 * "content" with one "status" field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class AttendanceRequestInfo:WSBasicInfo
    {
        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public AttendanceRequestContent Content { get; set; }

        public AttendanceRequestInfo(string userId,string stat)
        {
            From = userId ;
             // The recipient list always holds exactly one entry, "system".
             List<string> toList = new List<string>() { "system" };
             To = toList.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "present";
            Content = new AttendanceRequestContent
            {
                Status = stat
            };
            Timestamp = Helper.GetTimestamp();
        }
    }

    [Serializable]
    [DataContract]
    internal class AttendanceRequestContent
    {
        [JsonProperty(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }
    }
}
