/*
 * Holds the expert-list response: a wrapper with a total count and an array of rows, each row one
 * expert with product line, user and audit fields. The JsonProperty names give the lower camel
 * case keys used in the JSON. The DataContract attributes mark the same members for data contract
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// 专家列表请求的响应数据。
    /// </summary>
    [Serializable]
    [DataContract]
    class GetProductExpertInfo : GetProductExpertBaseInfo
    {
        /// <summary>
        /// Only the "data" key is declared here; any other fields of the response come from the
        /// base class.
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public GetProductExpertDataInfo Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class GetProductExpertDataInfo
    {
        /// <summary>
        /// Total and Rows are separate fields; nothing here keeps Total equal to the number of
        /// rows.
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        [DataMember(IsRequired = true)]
        public int Total { get; set; }

        [JsonProperty(PropertyName = "rows")]
        [DataMember(IsRequired = true)]
        public GetProductExpertData[] Rows { get; set; }
    }

    /// <summary>
    /// 一位产品线专家。
    /// </summary>
    [Serializable]
    [DataContract]
    class GetProductExpertData
    {
        [JsonProperty(PropertyName = "id")]
        [DataMember(IsRequired = true)]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "productLineCode")]
        [DataMember(IsRequired = true)]
        public int ProductLineCode { get; set; }

        [JsonProperty(PropertyName = "productLineName")]
        [DataMember(IsRequired = true)]
        public string ProductLineName { get; set; }

        [JsonProperty(PropertyName = "uid")]
        [DataMember(IsRequired = true)]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "userName")]
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "createBy")]
        [DataMember(IsRequired = true)]
        public string CreateBy { get; set; }

        [JsonProperty(PropertyName = "modifyBy")]
        [DataMember(IsRequired = true)]
        public string ModifyBy { get; set; }

        /// <summary>
        /// CreateTime and UpdateTime are plain ints holding the number the JSON carries; no date
        /// conversion happens here.
        /// </summary>
        [JsonProperty(PropertyName = "createTime")]
        [DataMember(IsRequired = true)]
        public int CreateTime { get; set; }

        [JsonProperty(PropertyName = "updateTime")]
        [DataMember(IsRequired = true)]
        public int UpdateTime { get; set; }

        /// <summary>
        /// Kept as the int the JSON carries; no flag meaning is applied here.
        /// </summary>
        [JsonProperty(PropertyName = "disabled")]
        [DataMember(IsRequired = true)]
        public int Disabled { get; set; }
    }
}
