/*
 * Holds a named integer value together with its address. JsonProperty fixes the JSON keys name,
 * value and address for Json.NET, and DataMember exposes the same three properties to
 * DataContractSerializer.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class ControlParameter
    {
        [DataMember]
        [JsonProperty(PropertyName="name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "value")]
        public int Value{ get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }
    }
}
