/*
 * Describes one osc channel: id, name and remark, a value range, precision, unit, data type and
 * signedness, plus three flags for continuous osc, triggered osc and trigger-condition display.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class OscChannel
    {
        [DataMember]
        [JsonProperty("id")]
        public int Id { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("remark")]
        public string Remark { get; set; }
        
        /// <summary>
        /// The range is held as double here, unlike Variable, whose maximum and minimum are
        /// strings.
        /// </summary>
        [DataMember]
        [JsonProperty("maximumValue")]
        public double MaximumValue { get; set; }

        [DataMember]
        [JsonProperty("minimumValue")]
        public double MinimumValue { get; set; }

        [DataMember]
        [JsonProperty("precision")]
        public int Precision { get; set; }

        [DataMember]
        [JsonProperty("unit")]
        public string Unit { get; set; }

        [DataMember]
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        [DataMember]
        [JsonProperty("signed")]
        public bool Signed { get; set; }

        /// <summary>
        /// The three flags are independent of each other, and a missing key leaves a flag false.
        /// </summary>
        [DataMember]
        [JsonProperty("continuousOscShow")]
        public bool ContinuousOscShow { get; set; }

        [DataMember]
        [JsonProperty("triggerOscShow")]
        public bool TriggerOscShow { get; set; }

        [DataMember]
        [JsonProperty("triggerConditionShow")]
        public bool TriggerConditionShow { get; set; }
    }
}
