/*
 * Gathers one module's data under its type string: variable groups, faults, state and control
 * parameters, boot shows, debug assistants, software versions, special functionalities and address
 * mappings. Each section maps to one camelCase JSON key. A section missing from the JSON stays
 * null, so code walking a Module must check each one before use.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class Module
    {
        [DataMember]
        [JsonProperty("type")]
        public string Type { get; set; }

        [DataMember]
        [JsonProperty("variableGroups")]
        public VariableGroup[] VariableGroups { get; set; }

        [DataMember]
        [JsonProperty("faultCollection")]
        public FaultCollection FaultCollection { get; set; }

        [DataMember]
        [JsonProperty("stateParameterCollection")]
        public StateParameterCollection StateParameterCollection { get; set; }

        /// <summary>
        /// Despite the Collection suffix, this key holds a plain array, unlike
        /// StateParameterCollection, which is an object.
        /// </summary>
        [DataMember]
        [JsonProperty("controlParameterCollection")]
        public ControlParameter[] ControlParameterCollection { get; set; }

        [DataMember]
        [JsonProperty("bootShows")]
        public BootShow[] BootShows { get; set; }

        [DataMember]
        [JsonProperty("debugAssistants")]
        public DebugAsssistant[] DebugAssistants { get; set; }

        [DataMember]
        [JsonProperty("softwareVersions")]
        public SoftwareVersion[] SoftwareVersions { get; set; }

        [DataMember]
        [JsonProperty("specialFunctionalities")]
        public SpecialFunctionality[] SpecialFunctionalities { get; set; }

        [DataMember]
        [JsonProperty("addressMappings")]
        public AddressMapping[] AddressMappings { get; set; }
    }
}
