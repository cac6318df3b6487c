/*
 * Defines one fault level as a number with a name and a comment, and its level key is the same key
 * Fault uses.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultLevel
    {
        [DataMember]
        [JsonProperty("level")]
        public int Level { get; set; }
        
        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("comment")]
        public string Comment { get; set; }
    }
}
