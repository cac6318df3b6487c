/*
 * Parses a JSON object string into a dictionary of its top-level keys with JavaScriptSerializer,
 * so single values can be read by key. Setting JsonInfo parses at once. GetTag returns null before
 * any JSON is set or when the key is missing.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using GarreRia.Core.Interface;

namespace GarreRia.Core.Utility
{
    /// <summary>
    /// Json数据解析
    /// </summary>
    internal class JsonTagPaser
    {
        #region Fields

        string _jsonInfo;
        Dictionary<string, object> _dic;

        #endregion

        #region Ctor

        public JsonTagPaser()
        { }

        public JsonTagPaser(string json)
        {
            JsonInfo = json;
        }
        #endregion

        #region Properties

        public string JsonInfo
        {
            set
            {
                // Parsing happens before either field is assigned, so a parse failure leaves both
                // fields unchanged.
                _dic = JsonToDictionary(value);
                _jsonInfo = value;
            }
        }

        #endregion

        /// <summary>
        /// 把json转换成字典
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        private Dictionary<string, object> JsonToDictionary(string jsonData)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            try
            {
                //转换json格式  
                var d = jss.Deserialize<Dictionary<string, object>>(jsonData);
                return d;
            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 通过键值查找字典中的值
        /// </summary>
        /// <param name="jKey"></param>
        /// <returns></returns>
        public object GetTag(string jKey)
        {
            // Both fields are null after the parameterless constructor, so lookups return null
            // until JsonInfo is set.
            if (_dic != null && _jsonInfo != null && _dic.ContainsKey(jKey))
                return _dic[jKey];
            return null;
        }
    }
}
