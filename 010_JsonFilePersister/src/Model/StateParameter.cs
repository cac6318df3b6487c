/*
 * Pairs a name with an integer value, and StateParameterCollection lists these under one address.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class StateParameter
    {
        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("value")]
        public int Value { get; set; }
    }
}
