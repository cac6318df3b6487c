/*
 * Pairs a main and a sub fault address with a fault info group name. The JSON keys must be spelled
 * mainFautlAddress and subFautlAddress, or the addresses stay 0.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class FaultInfo
    {
        [DataMember]
        [JsonProperty("mainFautlAddress")]
        public int MainFautlAddress { get; set; }

        [DataMember]
        [JsonProperty("subFautlAddress")]
        public int SubFautlAddress { get; set; }

        [DataMember]
        [JsonProperty("faultInfoGroupName")]
        public string FaultInfoGroupName { get; set; }
    }
}
