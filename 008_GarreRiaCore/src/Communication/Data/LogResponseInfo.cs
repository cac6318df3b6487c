namespace GarreRia.Core.Communication.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 登录请求的返回数据填充对象。
    /// </summary>
    [Serializable]
    [DataContract]
    internal class LogResponseInfo : CommonResponseInfo
    {
        /// <summary>
        /// 返回数据。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "data")]
        public new LogResponseData Data { get; set; }
    }

    /// <summary>
    /// 登录请求的返回数据填充对象。
    /// </summary>
    [Serializable]
    [DataContract]
    internal class LogResponseData
    {
        /// <summary>
        /// 调试系统的系统id。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "sid")]
        public string Sid { get; set; }

        /// <summary>
        /// 用户id。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// 用户名。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 访问的系统：“远程调试”。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 手机号码。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 终端设备。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// 访问使用的平台app版本。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "app_version")]
        public string App_version { get; set; }
    }
}
