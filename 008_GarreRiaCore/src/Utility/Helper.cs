/*
 * Gathers static utilities used across the client. These cover a fixed ten-second timeout check
 * and hex, MD5 and AES helpers that turn passwords into uppercase hex cipher text. They also
 * include camel-case Newtonsoft JSON wrappers used by the data parsers and a Unix-millisecond
 * timestamp that stamps outgoing messages. The rest are a JSON type check, query-string assembly,
 * a WPF ancestor search, an invite-acknowledgement sender and Win32 INI read/write. The password
 * pair derives the same key, so GetAesDecryptPassword reverses only output of
 * GetAesEncryptPassword.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarreRia.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Windows;
using GarreRia.Core.Communication;
using System.Windows.Media;
using System.Runtime.InteropServices;
using GarreRia.Core.Communication.Data;

namespace GarreRia.Core.Utility
{
    /// <summary>
    /// StartTime must be called first; until then _tFrom is DateTime.MinValue and IsTimeOut returns
    /// true at once.
    /// </summary>
    class CalcTimeOut
    {
        /// <summary>
        /// 10000 ms, i.e. ten seconds; there is no setter, so every instance uses this limit.
        /// </summary>
        private int _timeOut = 10000;
        private DateTime _tFrom;

        private int TimeOut
        {
            get
            {
                return _timeOut;
            }
        }

        public void StartTime()
        {
            _tFrom = DateTime.Now;
        }

        public bool IsTimeOut()
        {
            DateTime tTo = DateTime.Now;
            // Uses local DateTime.Now for both ends. Started at 12:00:00.000, the check reports a
            // timeout from 12:00:10.000 on.
            return (tTo - _tFrom).TotalMilliseconds >= TimeOut;
        }

    }

    static class Helper
    {
        /// <summary>
        /// Win32 profile APIs backing WriteIniFileContent and ReadIniFileContent.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
           string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section,
           string key, string def, StringBuilder retVal,
           int size, string filePath);

        /// <summary>
        /// 16进制字符串转byte[];
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static byte[] HexStringToByteArray(string text)
        {
            string s = text;
            // Spaces are stripped first, so "0A FF" becomes "0AFF" and yields {0x0A, 0xFF}. Either
            // letter case parses, and an odd digit count throws at the last pair.
            s = s.Replace(" ", "");
            int byteLength = s.Length;
            byte[] byteArray = new byte[byteLength / 2];
            for (int i = 0; i < byteLength; i += 2)
            {
                byteArray[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }
            return byteArray;
        }
        /// <summary>
        /// 字节数组转16进制字符串
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        private static string ByteArrayToHexString(byte[] dataArray)
        {
            StringBuilder d = new StringBuilder(dataArray.Length * 3);
            foreach (byte b in dataArray)
            {
                // Each byte becomes exactly two digits, e.g. 0x0A gives "0a"; the final ToUpper
                // makes the whole string uppercase.
                d.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            }
            return d.ToString().ToUpper();
        }

        /// <summary>
        /// MD5 hash
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetMd5Encrypt(string text)
        {
            try
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                // Encoding.Default is the system code page, so non-ASCII text can hash differently
                // on machines with other settings.
                byte[] s = Encoding.Default.GetBytes(text);
                byte[] hash = md5.ComputeHash(s);
                // The null seed works because null + "ab" is "ab" in C#. The result is 32
                // lowercase hex characters, or null for an empty input array.
                string md5Hash = hash.Aggregate<byte, string>(null, (current, t) => current + t.ToString("x2"));
                return md5Hash;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // Reached only when hashing threw; callers then get an empty string.
            return string.Empty;
        }

        /// <summary>
        /// AES 
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string GetAesEncrypt(string text, string key)
        {
            try 
            {
                byte[] bKey = System.Text.Encoding.UTF8.GetBytes(key);
                byte[] bText = System.Text.Encoding.UTF8.GetBytes(text);

                // The first up to 16 UTF-8 bytes of key, zero-padded to 16, serve as both the
                // 128-bit AES key and the IV. A 5-byte key leaves bytes 5 to 15 as zero.
                byte[] iv = new byte[16];
                int num = bKey.Length;
                if (num > 16)
                {
                    num = 16;
                }
                Array.Copy(bKey, iv, num);

                RijndaelManaged manager = new RijndaelManaged();
                manager.Mode = CipherMode.CBC;
                manager.Padding = PaddingMode.PKCS7;
                manager.KeySize = 128;
                manager.BlockSize = 128;
                manager.Key = iv;
                manager.IV = iv;

                ICryptoTransform transform = manager.CreateEncryptor();
                // CBC with PKCS7 always adds 1 to 16 bytes of padding, so a 16-byte plaintext
                // yields 32 bytes, or 64 hex characters.
                byte[] destination = transform.TransformFinalBlock(bText, 0, bText.Length);

                return ByteArrayToHexString(destination);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }

        private static string GetAesDecrypt(string text, string key)
        {
            try
            {
                // Expects the uppercase hex produced by GetAesEncrypt; any failure is caught below
                // and yields an empty string.
                byte[] bText = HexStringToByteArray(text);
                byte[] bKey = System.Text.Encoding.UTF8.GetBytes(key);

                byte[] iv = new byte[16];
                // Copies a full 16 bytes from the key, so a key shorter than 16 UTF-8 bytes throws
                // and the method returns "".
                Array.Copy(bKey, iv, iv.Length);

                MemoryStream mStream = new MemoryStream(bText);
                RijndaelManaged manager = new RijndaelManaged();
                manager.Mode = CipherMode.CBC;
                manager.Padding = PaddingMode.PKCS7;
                manager.KeySize = 128;
                manager.BlockSize = 128;
                manager.Key = iv;
                manager.IV = iv;
                CryptoStream cStream = new CryptoStream(mStream, manager.CreateDecryptor(), CryptoStreamMode.Read);
                // The buffer is larger than the cipher text, and the padding-stripped plaintext is
                // never longer, so only the reported count is copied out.
                byte[] tmp = new byte[bText.Length + 32];
                int len = cStream.Read(tmp, 0, bText.Length + 32);
                byte[] ret = new byte[len];
                Array.Copy(tmp, 0, ret, 0, len);
                return System.Text.Encoding.UTF8.GetString(ret);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }

        public static string GetAesEncryptPassword(string password)
        {
            // The key is the first 16 of the 32 hex characters of the MD5 of a fixed seed string,
            // giving 16 ASCII bytes, exactly 128 bits.
            string keyTemp = Helper.GetMd5Encrypt("<AES_KEY_SEED>");
            return GetAesEncrypt(password, keyTemp.Substring(0, 16));
        }

        public static string GetAesDecryptPassword(string password)
        {
            string keyTemp = Helper.GetMd5Encrypt("<AES_KEY_SEED>");
            return GetAesDecrypt(password, keyTemp.Substring(0, 16));
        }

        public static string SerializeToJsonString(object obj)
        {
            JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
            // Explicit JsonProperty names on the message classes override the camel-casing, so
            // keys such as room_id and webrtc_room stay as written.
            jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
            return JsonConvert.SerializeObject(obj, Formatting.None, jsonSetting);
        }

        /// <summary>
        /// Returns object, so callers such as the IDataParser classes must cast the result back to
        /// TTargetObject.
        /// </summary>
        public static object DeserializeJsonString<TTargetObject>(string jsonString)
        {
            JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
            jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
            return JsonConvert.DeserializeObject<TTargetObject>(jsonString, jsonSetting);
        }

        public static Int64 GetTimestamp()
        {
            DateTime d1 = DateTime.UtcNow;
            DateTime d2 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds; one second after the
            // epoch is 10,000,000 ticks, which gives 1000.
            Int64 time = (d1.Ticks - d2.Ticks) / 10000;
            return time;
        }

        public static void TraceInfo(string head = "", string msg = "")
        {
          
        }

        public static bool CheckJsonValid(string strmsg, string msgType)
        {
            //Receive json do not contain "type"
            if (strmsg == null)
            {
                return false;
            }

            JsonTagPaser ps = new JsonTagPaser(strmsg);
            object typeobj = ps.GetTag("type");
            if (typeobj == null)
            {
                TraceInfo("Error", "Receive json can not find \"type\"");
                return false;
            }

            // A "type" value that is not a string makes this cast throw InvalidCastException
            // rather than return false.
            string strType = (string)typeobj;

            if (strType != msgType)
            {
                TraceInfo("Error", "Receive json \"type\" != " + msgType);
                return false;
            }

            return true;
        }

        public static string GroupGetUrlParams(Dictionary<String,String> infoDic)
        {
            if (infoDic == null)
            {
                return "";
            }
            string strResult = "";
            // Values are not URL-encoded. For example, {"a":"1","b":"2"} gives "a=1&b=2", and an
            // empty dictionary gives "".
            for (int i = 0; i < infoDic.Count; ++i)
            {
                KeyValuePair<String, String> kvp = infoDic.ElementAt(i);
                strResult += kvp.Key;
                strResult += "=";
                strResult += kvp.Value;
                if (i != infoDic.Count -1)
                {
                    strResult += "&";
                }
            }

            return strResult;
        }

        /// <summary>
        /// 找到GetParentObject父类；parameter为获取的控件，只用将依赖属性的控件传进去就可以（依附者的父类，递归到主的父级干系）；T为你要找的父类的类型名字
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement
        {
            // Starts at obj's parent, so obj itself is never returned even if it is a T; the
            // result is null when no ancestor matches.
            DependencyObject parent = VisualTreeHelper.GetParent(obj);
            while (parent != null)
            {
                if (parent is T)
                {
                    return (T)parent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        public static void InviteExpertReponseCmd(string fromId, string toId, string cmd)
        {
            // When the message server is not connected the acknowledgement is dropped without
            // notice.
            if (WSCommunication.Instance.MsgServersConnectState)
            {
                InviteExpertResponseInfo info = new InviteExpertResponseInfo(fromId, toId, cmd, "");
                WSCommunication.Instance.MsgServersSend(info);
            }
        }

        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="section">段落</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static long WriteIniFileContent(string section, string key, string val, string filePath)
        {
            return WritePrivateProfileString(section, key, val, filePath);
        }

        /// <summary>
        /// 读取INI文件
        /// </summary>
        /// <param name="section">段落</param>
        /// <param name="key">键</param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static string ReadIniFileContent(string section, string key, string filePath)
        {
            string def = "";
            // The buffer holds 1024 characters, so longer values come back truncated; a missing
            // key returns the empty default.
            StringBuilder stringBuilder = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, stringBuilder, 1024, filePath);
            return stringBuilder.ToString();
        }
    }
}
