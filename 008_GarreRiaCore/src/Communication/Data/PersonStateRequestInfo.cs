/*
 * Builds a "status" query addressed to "system" for the state of each user id in the given array;
 * the sender, a new GUID id and the current timestamp fill the envelope.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.Data
{
    [Serializable, DataContract]
    class PersonStateRequestInfo : WSBasicInfo
    {
        public PersonStateRequestInfo(string userId,string[] uidArray)
        {
            From = userId;
            To = new[]{"system"};
            Id = Guid.NewGuid().ToString();
            Type = "status";
            // The array is stored as given, so an empty or null array reaches the uids field
            // unchanged.
            Content = new PersonStateRequestContent{Uids = uidArray};
            Timestamp = Helper.GetTimestamp();
        }
   
        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public PersonStateRequestContent Content { get; set; }
    }

    [Serializable, DataContract]
    class PersonStateRequestContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "uids")]
        public string[] Uids { get; set; }
    }
}
