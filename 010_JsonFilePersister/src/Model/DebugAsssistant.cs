/*
 * Describes one entry of a module's debugAssistants list: an id, an address, a display name and a
 * unit, each bound to the camelCase key in its JsonProperty.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class DebugAsssistant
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
