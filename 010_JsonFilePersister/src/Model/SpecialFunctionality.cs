/*
 * Describes one special functionality with id, address, name and unit. Its fields match
 * DebugAsssistant one for one, but it is a separate type under its own Module key.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class SpecialFunctionality
    {
        [DataMember]
        [JsonProperty("id")]
        public int Id { get; set; }

        [DataMember]
        [JsonProperty("address")]
        public int Address { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("unit")]
        public string Unit { get; set; }
    }
}
