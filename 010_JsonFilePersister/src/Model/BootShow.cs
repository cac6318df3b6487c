/*
 * Describes one item by id, address, name and unit. Json.NET writes the lower-case keys set by
 * JsonProperty, while DataContractSerializer uses the property names as written.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class BootShow
    {
        [DataMember]
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; }
    }
}
