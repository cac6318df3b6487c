/*
 * Describes one fault with its id, name, cause and solution details and optional display settings.
 * MainFault extends it with sub-faults, so the same shape serves both levels of a fault tree.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    /// <summary>
    /// 故障模块
    /// </summary>
    [DataContract]
    public class Fault
    {
        [DataMember]
        [JsonProperty("id")]
        public int Id { get; set; }

        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        [DataMember]
        [JsonProperty("faultInfoDetail")]
        public FaultInfoDetail[] FaultInfoDetails { get; set; }

        /// <summary>
        /// Members marked IsRequired=false may be missing from the JSON, and then Level and
        /// ShowType stay 0, SupportReset stays false and BindingVariables stays null.
        /// </summary>
        [DataMember(IsRequired=false)]
        [JsonProperty("level")]
        public int Level { get; set; }

        /// <summary>
        /// 0: 滚动窗口（有序）
        /// 1：瞬时窗口（有序）
        /// 2：滚动窗口（无序）
        /// 3：瞬时窗口（无序）
        /// </summary>
        [DataMember(IsRequired = false)]
        [JsonProperty("showType")]
        public int ShowType { get; set; }


        [DataMember(IsRequired = false)]
        [JsonProperty("supportReset")]
        public bool SupportReset { get; set; }

        [DataMember(IsRequired=false)]
        [JsonProperty("bindingVariables")]
        public int[] BindingVariables { get; set; }
   }
}
