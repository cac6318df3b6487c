/*
 * Common part of every parsed response: the error code and message read from errCode and errMsg,
 * plus a check that classifies the response.
 */
namespace GarreRia.Core.Communication.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 公共响应信息。
    /// </summary>
    [DataContract]
    [Serializable]
    internal class CommonResponseInfo
    {
        /// <summary>
        /// 错误码。
        /// code错误码，0：没有错误
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "errCode")]
        public string ErrCode { get; set; }

        /// <summary>
        /// 错误消息。
        /// </summary>
        [DataMember(IsRequired = true)]
        [Newtonsoft.Json.JsonProperty(PropertyName = "errMsg")]
        public string ErrMsg { get; set; }

        /// <summary>
        /// 是否是错误响应。
        /// </summary>
        /// <returns>true/false。</returns>
        public bool IsErrorResponse()
        {
            // Success needs two exact, case-sensitive matches, so errCode "0" with errMsg "OK", or
            // either value null, still counts as an error.
            bool b = (ErrCode == "0") && (ErrMsg == "ok");
            return !b;
        }
    }
}
