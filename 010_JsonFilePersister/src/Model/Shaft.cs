/*
 * Extends Module with a shaft's index, name, offset address and comment, so each entry in
 * WithShaftDevice.Shafts serializes these four keys alongside whatever Module contributes.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class Shaft : Module
    {
        [DataMember]
        [JsonProperty(PropertyName = "index")]
        public int Index { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "offsetAddress")]
        public int OffsetAddress { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "comment")]
        public string Comment { get; set; }
    }
}
