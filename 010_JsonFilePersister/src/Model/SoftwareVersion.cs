/*
 * Holds one software version entry: an id and an address, with the version code as a string.
 * JsonFileWriter can save an array of these.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class SoftwareVersion
    {
        [DataMember]
        [JsonProperty("id")]
        public int Id { get; set; }

        [DataMember]
        [JsonProperty("address")]
        public int Address { get; set; }

        [DataMember]
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
