/*
 * Wraps a received reply as a code, a message and a VariableInfoList payload, and ReadReceived
 * fills it from a file.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class Response
    {
        [DataMember]
        [JsonProperty("code")]
        public int Code { get; set; }

        [DataMember]
        [JsonProperty("data")]
        public VariableInfoList Data { get; set; }

        [DataMember]
        [JsonProperty("msg")]
        public string Msg { get; set; }
    }
}
