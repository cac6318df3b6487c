/*
 * Bundles a module's fault data in four separate arrays: fault infos, binding variables, levels
 * and groups. No reference links the arrays, and FaultInfo and FaultInfoGroup only share the
 * faultInfoGroupName key.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultCollection
    {
        [DataMember]
        [JsonProperty("faultInfos")]
        public FaultInfo[] FaultInfos { get; set; }

        [DataMember]
        [JsonProperty("faultBindingVariables")]
        public FaultBindingVariable[] FaultBindingVariables { get; set; }

        [DataMember]
        [JsonProperty("faultLevels")]
        public FaultLevel[] FaultLevels { get; set; }

        [DataMember]
        [JsonProperty("faultInfoGroups")]
        public FaultInfoGroup[] FaultInfoGroups { get; set; }
    }
}
