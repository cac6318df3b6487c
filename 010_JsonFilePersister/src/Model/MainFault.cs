/*
 * Adds an array of sub-faults to Fault, and these are declared as plain Fault objects.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class MainFault : Fault
    {
        [DataMember]
        [JsonProperty("subFaults")]
        public Fault[] SubFaults { get; set; }
    }
}
