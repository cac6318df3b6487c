/*
 * Arranges variables in a tree. Each group has an id, a name and an optional comment, its own
 * variables, and child groups of the same type. Null or empty child arrays end the recursion.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class VariableGroup
    {
        [DataMember]
        [JsonProperty("id")]
        public string Id { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember(IsRequired = false)]
        [JsonProperty("comment")]
        public string Comment { get; set; }

        [DataMember]
        [JsonProperty("variables")]
        public Variable[] Variables { get; set; }

        [DataMember]
        [JsonProperty("childVariableGroups")]
        public VariableGroup[] ChildVariableGroups { get; set; }
    }
}
