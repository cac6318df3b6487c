/*
 * Collects shared helpers: hex conversion, MD5 hashing, AES with a key derived from a fixed
 * constant for passwords, JSON conversion with a camel-case resolver, and INI access through the
 * Windows profile API. The crypto methods catch their own errors, print the message and return an
 * empty string, so callers see an empty result instead of an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using ObvaTo.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ObvaTo.Core.Utility
{
    internal static class Helper
    {
        /// <summary>
        /// Windows profile API imports that back the INI helpers at the end of the class.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);


        /// <summary>
        /// Spaces are removed and each pair of hex digits becomes one byte, so "0A 1F" yields
        /// {0x0A, 0x1F}; an odd digit count makes Substring throw.
        /// </summary>
        private static byte[] HexStringToByteArray(string text)
        {
            var str = text;

            str = str.Replace(" ", "");
            var length = str.Length;
            var dataArray = new byte[length / 2];
            for (var i = 0; i < length; i += 2)
            {
                dataArray[i / 2] = Convert.ToByte(str.Substring(i, 2), 16);
            }

            return dataArray;
        }

        private static string ByteArrayToHexString(byte[] dataArray)
        {
            var builder = new StringBuilder(dataArray.Length * 3);
            foreach (var data in dataArray)
            {
                // Each byte becomes two hex digits, padded when needed: 10 gives "a", then "0a",
                // and finally "0A" after upper-casing.
                builder.Append(Convert.ToString(data, 16).PadLeft(2, '0'));
            }

            return builder.ToString().ToUpper();
        }

        


        public static string GetMd5Encrypt(string text)
        {
            try
            {
                var md5CryptoServiceProvider = new MD5CryptoServiceProvider();
                // Encoding.Default follows the system's default encoding, so non-ASCII input can
                // hash differently on different systems.
                var bytes = Encoding.Default.GetBytes(text);
                var hash = md5CryptoServiceProvider.ComputeHash(bytes);
                // The null seed concatenates with the first digit pair; the result is 32 lowercase
                // hex characters.
                return hash.Aggregate((string) null, (current, t) => current + t.ToString("x2"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }

        private static string GetAesEncrypt(string text, string key)
        {
            try
            {
                var source = Encoding.UTF8.GetBytes(text);
                var bytes = Encoding.UTF8.GetBytes(key);
                // The key's UTF-8 bytes are cut or zero-padded to exactly 16 bytes, which serve as
                // both the AES-128 key and the IV.
                var destinationArray = new byte[16];
                var length = bytes.Length;
                if (length > 16)
                {
                    length = 16;
                }

                Array.Copy(bytes, destinationArray, length);

                var rijndaelManaged = new RijndaelManaged
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = destinationArray,
                    IV = destinationArray
                };
                var transform = rijndaelManaged.CreateEncryptor();
                // PKCS7 always adds padding, so a 5-byte input gives one 16-byte block (32 hex
                // chars) and a 16-byte input gives two blocks.
                var dataArray = transform.TransformFinalBlock(source, 0, source.Length);
                return ByteArrayToHexString(dataArray);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }

        private static string GetAesDecrypt(string text, string key)
        {
            try
            {
                var inputBuffer = HexStringToByteArray(text);
                var bytes = Encoding.UTF8.GetBytes(key);
                var destinationArray = new byte[16];
                // Unlike encryption, exactly 16 key bytes are copied, so a key shorter than 16
                // bytes throws and the catch returns an empty string.
                Array.Copy(bytes, destinationArray, destinationArray.Length);

                var memoryStream = new MemoryStream(inputBuffer);
                var rijndaelManaged = new RijndaelManaged
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7,
                    KeySize = 128,
                    BlockSize = 128,
                    Key = destinationArray,
                    IV = destinationArray
                };

                var stream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(), CryptoStreamMode.Read);
                // The buffer is larger than the ciphertext; only the count actually read is kept
                // and decoded as UTF-8.
                var temp = new byte[inputBuffer.Length + 32];
                var num = stream.Read(temp, 0, inputBuffer.Length + 32);
                var dest = new byte[num];
                Array.Copy(temp, 0, dest, 0, num);
                return Encoding.UTF8.GetString(dest);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return string.Empty;
        }


        public static string GetAesEncryptPassword(string password)
        {
            // The key is the first 16 lowercase hex characters of the MD5 of PasswordKey, giving
            // 16 ASCII bytes; decryption derives it the same way, so the two methods are inverses.
            var md5 = GetMd5Encrypt(Constants.PasswordKey);
            var key = md5.Substring(0, 16);
            return GetAesEncrypt(password, key);
        }

        public static string GetAesDecryptPassword(string password)
        {
            var md5 = GetMd5Encrypt(Constants.PasswordKey);
            var key = md5.Substring(0, 16);
            return GetAesDecrypt(password, key);
        }

        /// <summary>
        /// Property names are camel-cased and the output has no indentation.
        /// </summary>
        public static string SerializeToJsonString(object obj)
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(obj, Formatting.None, jsonSerializerSettings);
        }

        /// <summary>
        /// Returns object, so callers cast to TTargetObject themselves.
        /// </summary>
        public static object DeserializeJsonString<TTargetObject>(string jsonString)
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.DeserializeObject<TTargetObject>(jsonString, jsonSerializerSettings);
        }


        #region Ini配置文件读写操作

        /// <summary>
        /// 写Ini文件
        /// </summary>
        public  static long WriteIniFileContent(string section, string key, string val, string filePath)
        {
            // Passes the profile API's result straight through.
            return WritePrivateProfileString(section, key, val, filePath);
        }

        /// <summary>
        /// 读取ini文件
        /// </summary>
        public  static string ReadIniFileContent(string section, string key,  string filePath)
        {
            // A missing key yields the empty default; values are read into a 1024-character buffer
            // and the API's return count is ignored.
            var def = "";
            var retVal=new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, retVal, 1024, filePath);
            return retVal.ToString();
        }

        #endregion



    }
}
