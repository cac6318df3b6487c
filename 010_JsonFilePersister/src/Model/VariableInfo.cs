/*
 * Describes one row of a VariableInfoList: key, etag and version, the product line, product type
 * and module names, the file name and language, the uploader, protocol and soft versions, and
 * creation and update times.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class VariableInfo
    {
        [DataMember]
        [JsonProperty("key")]
        public string Key { get; set; }

        [DataMember]
        [JsonProperty("etag")]
        public string Etag { get; set; }

        [DataMember]
        [JsonProperty("version")]
        public string Version { get; set; }

        [DataMember]
        [JsonProperty("productLineName")]
        public string ProductLineName { get; set; }

        [DataMember]
        [JsonProperty("productTypeName")]
        public string ProductTypeName { get; set; }

        [DataMember]
        [JsonProperty("moduleName")]
        public string ModuleName { get; set; }

        [DataMember]
        [JsonProperty("fileName")]
        public string FileName { get; set; }

        [DataMember]
        [JsonProperty("lang")]
        public string Lang { get; set; }

        [DataMember]
        [JsonProperty("uploadBy")]
        public string UploadBy { get; set; }

        [DataMember]
        [JsonProperty("protocolVersion")]
        public string ProtocolVersion { get; set; }

        [DataMember]
        [JsonProperty("soft")]
        public string Soft { get; set; }

        /// <summary>
        /// The times are kept as strings, so no date parsing happens on read and any format in the
        /// JSON is kept as given.
        /// </summary>
        [DataMember]
        [JsonProperty("createTime")]
        public string CreateTime { get; set; }

        [DataMember]
        [JsonProperty("updateTime")]
        public string UpdateTime { get; set; }
    }
}
