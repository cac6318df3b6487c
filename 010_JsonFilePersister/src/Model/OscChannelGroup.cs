/*
 * Arranges osc channels in a tree: a group holds channels and child groups of the same type, and
 * OscChannelCollection holds the top-level channels and groups.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class OscChannelGroup
    {
        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("oscChannels")]
        public OscChannel[] OscChannels { get; set; }

        /// <summary>
        /// Recursion ends where this array is null or empty, so code walking the tree must handle
        /// both.
        /// </summary>
        [DataMember]
        [JsonProperty("childOscChannelGroups")]
        public OscChannelGroup[] ChildOscChannelGroups { get; set; }
    }

    public class OscChannelCollection
    {
        [DataMember]
        [JsonProperty("oscChannels")]
        public OscChannel[] OscChannels { get; set; }

        [DataMember]
        [JsonProperty("oscChannelGroups")]
        public OscChannelGroup[] OscChannelGroups { get; set; }
    }
}
