/*
 * Pairs an integer address with a group name, as a record that both DataContractSerializer and
 * Json.NET can read and write.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class AddressMapping
    {
        [DataMember]
        [JsonProperty(PropertyName = "address")]
        public int Address { get; set; }
     
        [DataMember]
        [JsonProperty(PropertyName = "groupName")]
        public string GroupName { get; set; }
    }
}
