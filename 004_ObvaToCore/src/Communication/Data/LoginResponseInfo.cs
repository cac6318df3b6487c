/*
 * Maps the login reply: the shared error fields plus a "data" object carrying the user's sid, ids,
 * names, mobile, platform and app version.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ObvaTo.Core.Communication.Data
{

    [Serializable]
    [DataContract]
    internal class LogResponseInfo : CommonResponseInfo
    {
        /// <summary>
        /// Reply payload read from the "data" key.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        [DataMember(IsRequired = true)]
        public LogResponseData Data { get; set; }
    }

    /// <summary>
    /// Per-user fields returned by a login, all kept as strings.
    /// </summary>
    [Serializable]
    [DataContract]
    internal class LogResponseData
    {
        [JsonProperty(PropertyName = "sid")]
        [DataMember(IsRequired = true)]
        public string Sid { get; set; }

        [JsonProperty(PropertyName = "userId")]
        [DataMember(IsRequired = true)]
        public string UserId { get; set; }
        
        [JsonProperty(PropertyName =  "userName")]
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "name")]
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "mobile")]
        [DataMember(IsRequired = true)]
        public string Mobile { get; set; }

        [JsonProperty(PropertyName = "platform")]
        [DataMember(IsRequired = true)]
        public string Platform { get; set; }

        /// <summary>
        /// Keys follow the reply's own spelling, including the underscore in "app_version".
        /// </summary>
        [JsonProperty(PropertyName = "app_version")]
        [DataMember(IsRequired = true)]
        public string App_version { get; set; }
    }
}
