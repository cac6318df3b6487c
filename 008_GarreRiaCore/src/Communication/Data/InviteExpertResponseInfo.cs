/*
 * Models the acknowledgement answering a remote debug invite, sent under the topic
 * remote_debug_invite_ack with a status and a description. The parameterless constructor
 * pre-creates Content and Data so both can be filled after construction. The main constructor
 * stamps a new GUID id and the current timestamp for one recipient. Helper.InviteExpertReponseCmd
 * builds one of these with an empty description and sends it.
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
    class InviteExpertResponseInfo: WSBasicInfo
    {
        public InviteExpertResponseInfo()
        {
            Content = new InviteExpertResponseContentInfo();
            Content.Data = new InviteExpertResponseDataInfo();
        }
        /// <summary>
        /// state goes verbatim into status; des defaults to "" so desc serializes as an empty
        /// string rather than null.
        /// </summary>
        public InviteExpertResponseInfo(string userId, string toWhat,string state,string des="")
        {
            From = userId;
            To = new List<string>() { toWhat }.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "message";
            Timestamp = Helper.GetTimestamp();
            Content = new InviteExpertResponseContentInfo();
            Content.Topic = "remote_debug_invite_ack";
            InviteExpertResponseDataInfo info = new InviteExpertResponseDataInfo();

            info.Status = state;
            info.Desc = des;
            Content.Data = info;
        }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "content")]
        public InviteExpertResponseContentInfo Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class InviteExpertResponseContentInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public InviteExpertResponseDataInfo Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class InviteExpertResponseDataInfo
    {
        [JsonProperty(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "desc")]
        [DataMember(IsRequired = true)]
        public string Desc { get; set; }
    }
}
