/*
 * Adds a required "platform" field to the shared WebSocket envelope for the create-room request
 * and reply shapes.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class CreateRoomInfo : WSBasicInfo
    {
        [JsonProperty(PropertyName = "platform")]
        [DataMember(IsRequired = true)]
        public string Platform { get; set; }
    }
}
