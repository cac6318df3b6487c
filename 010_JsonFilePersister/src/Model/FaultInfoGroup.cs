/*
 * Names a group of main faults, and each MainFault may carry its own sub-faults, giving group,
 * main-fault and sub-fault levels.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultInfoGroup
    {
        [DataMember]
        [JsonProperty("faultInfoGroupName")]
        public string FaultInfoGroupName { get; set; }

        [DataMember]
        [JsonProperty("mainFaults")]
        public MainFault[] MainFaults { get; set; }
    }
}
