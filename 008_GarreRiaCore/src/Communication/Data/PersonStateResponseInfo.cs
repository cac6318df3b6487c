/*
 * Describes the reply to a status query: content carries a result code, a message and one entry
 * per user with that user's uid, status and platform.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable, DataContract]
    class PersonStateResponseInfo : WSBasicInfo
    {
        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public PersonStateResponseContent Content { get; set; }
    }

    [Serializable, DataContract]
    class PersonStateResponseContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public PersonStateResponseContentData[] Data { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Only the exact pair Code "0" and Msg "ok" counts as success. A null field, or different
        /// case such as "OK", makes this return true.
        /// </summary>
        public Boolean IsErrorResponse()
        {
            bool result = (Code == "0" && Msg == "ok");
            return (!result);
        }
    }

    [Serializable, DataContract]
    class PersonStateResponseContentData
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "uid")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "status")]
        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "platform")]
        [DataMember(IsRequired = true)]
        public string Platform { get; set; }
    }
}
