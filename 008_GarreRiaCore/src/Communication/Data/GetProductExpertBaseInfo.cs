/*
 * Holds the code and msg status pair of a product-expert reply. IsErrorResponse treats anything
 * other than code "0" with msg "ok" as a failure, comparing case-sensitively.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{    
    [Serializable]
    [DataContract]
    class GetProductExpertBaseInfo
    {
        [JsonProperty(PropertyName = "code")]
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        public bool IsErrorResponse()
        {
            return !(Code == "0" && Msg == "ok");
        }
    }
}
