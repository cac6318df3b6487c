/*
 * Builds the login request. The base constructor supplies appId, the method "LoginSystem" and the
 * timestamp, and this constructor adds the account, the transformed password and the user type,
 * then signs all six values. The signature is a digest over the sorted key=value pairs, so any
 * field changed after construction leaves it stale.
 */
namespace GarreRia.Core.Communication.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Web;
    using GarreRia.Core.Utility;
    using Newtonsoft.Json;

    /// <summary>
    /// 登录请求的请求数据填充对象。
    /// </summary>
    [DataContract]
    [Serializable]
    internal class LoginRequestInfo : CommonRequestInfo
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="userName1">平台账号。</param>
        /// <param name="password1">密码。</param>
        /// <param name="userType1">用户类型（OA: 0，平台：1）。</param>
        public LoginRequestInfo(string userName1, string password1, string userType1) : base("LoginSystem")
        {
            UserName = userName1;
            UserPwd = Helper.GetAesEncryptPassword(password1);
            UserType = userType1;
            // Must stay last: GetSignature reads UserName, UserPwd and UserType, which are null
            // until the lines above run.
            Signature = GetSignature();
        }

        /// <summary>
        /// 平台账号。
        /// </summary>
        [DataMember (IsRequired = true)]
        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// 密码。
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName="userPwd")]
        public string UserPwd { get; set; }

        /// <summary>
        /// 用户类型（OA: 0，平台：1）。
        /// </summary>
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "userType")]
        public string UserType { get; set; }

        /// <summary>
        /// 获取签名。
        /// </summary>
        /// <returns></returns>
        private string GetSignature()
        {
            List<string> attList = new List<string>
            {
                string.Format("appId={0}", AppId),
                string.Format("method={0}", Method),
                string.Format("userName={0}", UserName),
                string.Format("userPwd={0}", UserPwd),
                string.Format("userType={0}", UserType),
                string.Format("timestamp={0}", Timestamp)
            };
           

            //将$第$1$步中的参数进行字典升序排序。
            var temp = attList.ToArray();
            // Ordinal sort puts the pairs in key order appId, method, timestamp, userName,
            // userPwd, userType, since 't' sorts before 'u' and 'N' < 'P' < 'T'.
            Array.Sort(temp, string.CompareOrdinal);

            //将所有参数按照上一步中排列的顺序拼接成一个字符串。
            var str01 = temp.Aggregate(string.Empty, (current, item) => current + item);

            //将$第$2$步中拼接的字符串进行URLEncode。
            str01 = string.Format("{0}{1}{2}", "appSecret=YOUR_APP_SECRET", str01, "appSecret=YOUR_APP_SECRET");
            // Wrapping happens before encoding, so the prefix and suffix are encoded too.
            // UrlEncode turns '=' into %3d, ':' into %3a and the timestamp's space into '+':
            // "12:30" becomes "12%3a30", which ToUpper then makes "12%3A30".
            str01 = HttpUtility.UrlEncode(str01);

            //将第$3$步中编码后的字符串进行全大写。
            str01 = str01.ToUpper();

            //将$第$4$步中的字符串生成16进制的md5摘要。
            return Helper.GetMd5Encrypt(str01);
        }
    }
}
