namespace GarreRia.Core.Communication.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 踢自己请求的响应数据填充对象。
    /// </summary>
    [DataContract]
    [Serializable]
    internal class KickOurselfDataInfo : WSBasicInfo
    {
        /// <summary>
        /// 数据项。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "data")]
        public new DebugRoomDataInfo Data { get; set; }
    }
}
