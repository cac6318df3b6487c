/*
 * Builds the login request: the base constructor supplies app id, method "LoginSystem" and
 * timestamp, this constructor adds user name, encrypted password and user type, and only then
 * signs all six values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ObvaTo.Core.Model;
using ObvaTo.Core.Utility;

namespace ObvaTo.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    internal class LoginRequestInfo : CommonRequestInfo
    {
        [JsonProperty(PropertyName = "userName")]
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "userPwd")]
        [DataMember(IsRequired = true)]
        public string UserPwd { get; set; }

        [JsonProperty(PropertyName = "userType")]
        [DataMember(IsRequired = true)]
        public string UserType { get; set; }

        public LoginRequestInfo(string userName1,
            string password1, 
            string userType1 )
            :base("LoginSystem")
        {
            UserName = userName1;
            // The password is AES-encrypted into hex here, so the signature covers the encrypted
            // form, not the plain text.
            UserPwd = Helper.GetAesEncryptPassword(password1);
            UserType = userType1;
            // Must stay last, because GetSignature reads every field set above.
            Signature = GetSignature();
        }

        private string GetSignature()
        {
            var list = new List<string>
            {
                string.Format("appId={0}", AppId),
                string.Format("method={0}", Method),
                string.Format("userName={0}", UserName),
                string.Format("userPwd={0}", UserPwd),
                string.Format("userType={0}", UserType),
                string.Format("timestamp={0}", Timestamp)
            };
            var array = list.ToArray();
            // Ordinal sorting gives appId, method, timestamp, userName, userPwd, userType, since
            // 'a' < 'm' < 't' < 'u' and 'N' < 'P' < 'T'.
            Array.Sort(array, string.CompareOrdinal);
            // The pairs are joined with no separator before the secret constant is added to both
            // ends.
            var str1 = array.Aggregate(string.Empty, (current, item) => current + item);
            str1 = string.Format("{0}{1}{2}", Constants.AppSecretKey, str1, Constants.AppSecretKey);
            str1=System.Web.HttpUtility.UrlEncode(str1);
            // Upper-casing after URL encoding raises both the letters and the percent escapes
            // before the MD5 hex is taken.
            str1 = str1.ToUpper();
            return Helper.GetMd5Encrypt(str1);
        }
    }
}
