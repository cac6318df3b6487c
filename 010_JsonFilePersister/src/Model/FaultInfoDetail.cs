/*
 * Holds the cause, solution and confirm text for one fault, and a Fault carries an array of these
 * under the faultInfoDetail key.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultInfoDetail
    {
        [DataMember]
        [JsonProperty("cause")]
        public string Cause { get; set; }

        [DataMember]
        [JsonProperty("solution")]
        public string Solution { get; set; }

        [DataMember]
        [JsonProperty("confirm")]
        public string Confirm { get; set; }
    }
}
