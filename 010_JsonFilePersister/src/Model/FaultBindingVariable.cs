/*
 * Holds one variable bound to faults: address, name and unit, plus value-format fields for
 * precision, signedness, data type, offset, gain and byte length, and a common-parameter flag.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultBindingVariable
    {
        [DataMember]
        [JsonProperty("address")]
        public int Address { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("unit")]
        public string Unit { get; set; }

        [DataMember]
        [JsonProperty("precision")]
        public int Precision { get; set; }

        [DataMember]
        [JsonProperty("signed")]
        public bool Signed { get; set; }

        [DataMember]
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        [DataMember]
        [JsonProperty("offset")]
        public int Offset { get; set; }

        /// <summary>
        /// Gain is the only float field here, and offset is an int, so a fractional offset cannot
        /// be stored.
        /// </summary>
        [DataMember]
        [JsonProperty("gain")]
        public float Gain { get; set; }

        [DataMember]
        [JsonProperty("byteLength")]
        public int ByteLength { get; set; }

        [DataMember]
        [JsonProperty("isCommonParameter")]
        public bool IsCommonParameter { get; set; }
    }
}
