/*
 * Common envelope for outgoing requests. The constructor fills the application id, the method name
 * passed in and a local-time timestamp. It leaves Signature unset so that a derived request can
 * compute it from these fields. Each property is serialized under the lower-case name given by
 * JsonProperty.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// 公共请求信息。
    /// </summary>
    [DataContract]
    [Serializable]
    internal class CommonRequestInfo
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="method1">方法名。</param>
        public CommonRequestInfo(string method1)
        {
            AppId = "YOUR_APP_ID";
            Method = method1;
            // Local time at second precision. Derived classes that sign the request read this
            // value in their own constructor, which runs after this one.
            Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 应用id。
        /// </summary>
        [DataMember (IsRequired = true)]
        [JsonProperty(PropertyName = "appId")]
        public string AppId { get; set; }

        /// <summary>
        /// 方法名。
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        /// <summary>
        /// 签名。
        /// </summary>
        [DataMember (IsRequired = true)]
        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }

        /// <summary>
        /// 时间戳。
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "timestamp")]
        public string Timestamp { get; set; }
    }
}
