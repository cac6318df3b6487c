/*
 * Groups named state values under a single address and name, and a missing stateParameters key
 * leaves the array null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class StateParameterCollection
    {
        [DataMember]
        [JsonProperty("address")]
        public int Address { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("stateParameters")]
        public StateParameter[] StateParameters { get; set; }
    }
}
