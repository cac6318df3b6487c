/*
 * Models a device as descriptive strings plus an OscChannelCollection, with two derived shapes:
 * GenericDevice holds a single Module, and WithShaftDevice holds an array of Shafts. Because each
 * class carries DataContract, both Json.NET and DataContractSerializer write only the properties
 * marked DataMember. JsonProperty sets each JSON key, including those inherited from Device.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class Device
    {
        [DataMember]
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }
       
        [DataMember]
        [JsonProperty(PropertyName = "electronicTag")]
        public string ElectronicTag { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }

        /// <summary>
        /// CreatedTime is kept as a string, so its text passes through unchanged, with no date
        /// parsing or format check.
        /// </summary>
        [DataMember]
        [JsonProperty(PropertyName = "createdTime")]
        public string CreatedTime { get; set; }

        [DataMember(IsRequired=false)]
        [JsonProperty(PropertyName = "comment")]
        public string Comment { get; set; }

        [DataMember]
        [JsonProperty(PropertyName = "oscChannelCollection")]
        public OscChannelCollection OscChannelCollection { get; set; }
    }

    [DataContract]
    public class GenericDevice : Device
    {
        [DataMember]
        [JsonProperty(PropertyName = "module")]
        public Module Module { get; set; }
    }

    [DataContract]
    public class WithShaftDevice : Device
    {
        [DataMember]
        [JsonProperty(PropertyName = "shafts")]
        public Shaft[] Shafts { get; set; } 
    }
}
