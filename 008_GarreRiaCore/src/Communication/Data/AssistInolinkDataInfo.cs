/*
 * Builds an outgoing message that asks for assistance link info. The constructor fills the
 * inherited WSBasicInfo routing fields for one recipient. It also attaches a content object whose
 * only field is the topic string that names the request.
 */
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
    class AssistInolinkDataInfo: WSBasicInfo
    {

        public AssistInolinkDataInfo(string fromWhat,string toWhat)
        {
            From = fromWhat;
            // To is always an array, so the single recipient id is wrapped into a one-element
            // array.
            To = new List<string>() { toWhat }.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "message";
            // Milliseconds since the Unix epoch in UTC, as computed by Helper.GetTimestamp.
            Timestamp = Helper.GetTimestamp(); ;
            Content = new AssistInolinkContent();
            Content.Topic = "assistance_inolink_info";

        }


        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public AssistInolinkContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class AssistInolinkContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }
    }
}
