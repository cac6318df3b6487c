/*
 * Describes a product-line list reply. A base class holds the code and msg status pair. A subclass
 * adds a data block with a total count and an array of rows, each giving a manufacturer number, a
 * product line code and a name.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class ProductLinesBaseInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "msg")]
        public string Msg { get; set; }

        /// <summary>
        /// Case-sensitive check: code "0" with msg "ok" is success, and every other combination is
        /// an error.
        /// </summary>
        public bool IsErrorResponse()
        {
            return !(Code == "0" && Msg == "ok");
        }
    }

    [Serializable]
    [DataContract]
    class ProductLinesInfo : ProductLinesBaseInfo
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public ProductLinesDataInfo Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class ProductLinesDataInfo
    {
        /// <summary>
        /// Total is taken from the reply as is; nothing here checks it against Rows.Length.
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        [DataMember(IsRequired = true)]
        public int Total { get; set; }

        [JsonProperty(PropertyName = "rows")]
        [DataMember(IsRequired = true)]
        public ProductLineData[] Rows { get; set; }
    }

    [Serializable]
    [DataContract]
    class ProductLineData
    {
        /// <summary>
        /// Manufacturer and ProductLineCode map to ints, unlike the status code, which is kept as a
        /// string.
        /// </summary>
        [JsonProperty(PropertyName = "manufacturer")]
        [DataMember(IsRequired = true)]
        public int Manufacturer { get; set; }

        [JsonProperty(PropertyName = "productLineCode")]
        [DataMember(IsRequired = true)]
        public int ProductLineCode { get; set; }

        [JsonProperty(PropertyName = "productLineName")]
        [DataMember(IsRequired = true)]
        public string ProductLineName { get; set; }
    }
}
