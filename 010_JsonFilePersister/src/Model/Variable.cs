/*
 * Describes one parameter variable: identity, address, value limits and default, precision and
 * unit, plus coded settings for data type, visibility, editing, storage, effect timing and
 * authority. The codes are plain ints, so nothing here rejects a value outside the listed ranges.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JsonFilePersister.Model
{
    [DataContract]
    public class Variable
    {
        /// <summary>
        /// Id is a string, as in VariableGroup, unlike the int ids of most other models.
        /// </summary>
        [DataMember]
        [JsonProperty("id")]
        public string Id { get; set; }
        
        [DataMember]
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Optional keys may be missing from the JSON; the strings then stay null and
        /// IsMotorVariable stays false.
        /// </summary>
        [DataMember(IsRequired=false)]
        [JsonProperty("comment")]
        public string Comment { get; set; }

        [DataMember]
        [JsonProperty("address")]
        public int Address { get; set; }

        [DataMember(IsRequired=false)]
        [JsonProperty("option")]
        public string Option { get; set; }

        /// <summary>
        /// The limits and the default are strings so that one shape serves every data type, and the
        /// caller must parse them according to DataType.
        /// </summary>
        [DataMember]
        [JsonProperty("maximumValue")]
        public string MaximumValue { get; set; }

        [DataMember]
        [JsonProperty("minimumValue")]
        public string MinimumValue { get; set; }

        [DataMember]
        [JsonProperty("defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// A missing precision key leaves this at 0.
        /// </summary>
        [DataMember]
        [JsonProperty("precision")]
        public int Precision { get; set; }

        [DataMember(IsRequired=false)]
        [JsonProperty("unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Sign is a bool flag kept apart from DataType, whose codes already separate signed and
        /// unsigned integers.
        /// </summary>
        [DataMember]
        [JsonProperty("sign")]
        public bool Sign { get; set; }

        /// <summary>
        /// 0：Int16
        /// 1：UInt16
        /// 2：Float
        /// 3：Int32
        /// 4：UInt32
        /// 5：Enum
        /// </summary>
        [DataMember]
        [JsonProperty("dataType")]
        public int DataType { get; set; }

        /// <summary>
        /// 0: 不可见
        /// 1: 只读
        /// 2: 可读
        /// 3: 可写可读
        /// 4; 可写
        /// </summary>
        [DataMember]
        [JsonProperty("showType")]
        public int ShowType { get; set; }

        /// <summary>
        /// 可编辑方式
        /// 0：不可编辑
        /// 1：下拉框
        /// 2：文本框
        /// </summary>
        [DataMember]
        [JsonProperty("editType")]
        public int EditType { get; set; }

        /// <summary>
        /// 0：不存储
        /// 1：停机存储
        /// 2：直接存储
        /// </summary>
        [DataMember]
        [JsonProperty("modifyType")]
        public int ModifyType { get; set; }

        /// <summary>
        /// 修改生效方式
        /// 0：不生效
        /// 1：停机生效
        /// 2：直接生效
        /// </summary>
        [DataMember]
        [JsonProperty("effectiveType")]
        public int EffectiveType { get; set; }

        /// <summary>
        /// 0：停机令
        /// 1：口令
        /// 2：同时
        /// </summary>
        [DataMember]
        [JsonProperty("authorityType")]
        public int AuthorityType { get; set; }

        /// <summary>
        /// 0：服务
        /// 1：操作
        /// 2：服务和操作
        /// 3：停机令
        /// 4：口令
        /// </summary>
        [DataMember]
        [JsonProperty("iPanelAuthorityType")]
        public int IPanelAuthorityType { get; set; }

        [DataMember(IsRequired=false)]
        [JsonProperty("isMotorVariable")]
        public bool IsMotorVariable { get; set; }
   }
}
