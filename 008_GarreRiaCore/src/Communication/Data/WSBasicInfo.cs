/*
 * Common header that every websocket message carries: sender id, recipient id array, message id,
 * type and a 64-bit timestamp. DataContract and JsonProperty map the members to the lowercase JSON
 * keys. WSCommunication casts every request sent with a response callback to this type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [DataContract()]
    [Serializable]
    class WSBasicInfo
    {
        /// <summary>
        /// 发送端的id
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "from")]
        public string From { get; set; }

        /// <summary>
        /// 接收者的Id
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "to")]
        public string[] To { get; set; }

        /// <summary>
        /// 消息id
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 消息类型(合法取值为：DATA_TYPE_INOCAR、DATA_TYPE_WEIXIN、DATA_TYPE_ANDROID、DATA_TYPE_IOS)
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "timestamp")]
        public Int64 Timestamp { get; set; }

    }
}
