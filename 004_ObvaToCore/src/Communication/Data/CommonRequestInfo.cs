/*
 * Holds the app id, method, signature and timestamp that every request to the service carries,
 * under explicit JSON and data-contract names; the constructor fills all but Signature, which a
 * subclass sets once its own fields exist.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ObvaTo.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class CommonRequestInfo
    {
        [JsonProperty(PropertyName = "appId")]
        [DataMember(IsRequired = true)]
        public string AppId { get; set; }

        [JsonProperty(PropertyName = "method")]
        [DataMember(IsRequired = true)]
        public string Method { get; set; }

        [JsonProperty(PropertyName = "signature")]
        [DataMember(IsRequired = true)]
        public string Signature { get; set; }

        [JsonProperty(PropertyName = "timestamp")]
        [DataMember(IsRequired = true)]
        public string Timestamp { get; set; }

        public CommonRequestInfo(string method1 )
        {
            AppId = "<APP_ID>";
            Method = method1;
            // Local time on a 24-hour clock with seconds; subclasses sign this exact string, so it
            // is fixed before they compute the signature.
            Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
