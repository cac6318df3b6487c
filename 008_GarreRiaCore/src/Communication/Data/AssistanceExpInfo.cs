/*
 * Builds the outgoing assistance message. The main constructor fills the inherited envelope fields
 * from the login data, then nests topic "assistance" with the user's name, a status and a
 * description under content. Json.NET writes the lowercase names given in JsonProperty.
 * DataContract serialization uses the property names, because the DataMember attributes set none.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GarreRia.Core.Model;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Communication.Data
{
    [Serializable, DataContract]
    class AssistanceExpertDataInfo : WSBasicInfo
    {
       /// <summary>
       /// toWhat becomes the only recipient. des defaults to an empty string, so the desc field is
       /// still written when no description is passed.
       /// </summary>
       public AssistanceExpertDataInfo(LoginDataInfo loginfo,string toWhat,string stat,string des="")
       {
            From = loginfo.UserId;
            To = new[] { toWhat };
            Id = Guid.NewGuid().ToString();
            Type = "message";
            Timestamp = Helper.GetTimestamp();
            Platform = "pc";
            Content = new AssistanceExpContent
            {
                Topic = "assistance",
                Data = new AssistanceExpContentdata
                {
                    Name = loginfo.UserName,
                    Status = stat,
                    Desc = des
                }
            };
       }

       /// <summary>
       /// Creates Content and its Data up front so callers can set Data fields without null checks.
       /// </summary>
       public AssistanceExpertDataInfo()
       {
           Content = new AssistanceExpContent { Data = new AssistanceExpContentdata() };
       }

       [JsonProperty(PropertyName = "platform")]
       [DataMember(IsRequired = true)]
       public string Platform { get; set; }

       [JsonProperty(PropertyName = "content")]
       [DataMember(IsRequired = true)]
       public AssistanceExpContent Content { get; set; }
    }

    [Serializable, DataContract]
    class AssistanceExpContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public AssistanceExpContentdata Data { get; set; }
    }

    [Serializable, DataContract]
    class AssistanceExpContentdata
    {
        [JsonProperty(PropertyName = "name")]
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "desc")]
        [DataMember(IsRequired = true)]
        public string Desc { get; set; }
    }
}
