/*
 * Builds the remote-command message: a WSBasicInfo header plus a content object whose data holds
 * network, destination, command text and description. The full constructor fills every field for
 * sending to one recipient under the topic "command". The parameterless constructor only creates
 * the nested objects and leaves their strings unset.
 */
using System;
using System.Runtime.Serialization;
using GarreRia.Core.Utility;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// 远程命令：发给一位接收者的 "message"，主题 "command"。
    /// </summary>
    [Serializable]
    [DataContract]
    class InteractiveCommandDataInfo : WSBasicInfo
    {
        /// <summary>
        /// Creates Content and its Data so code reading Content.Data after default construction
        /// does not meet null; Topic and the data strings stay null.
        /// </summary>
        public InteractiveCommandDataInfo()
        {
            Content = new InteractiveCommandContent { Data = new InteractiveCommandContentData() };
        }

        public InteractiveCommandDataInfo(string fromWhat, string toWhat, string cmd, string dst, string network, string desc)
        {
            From = fromWhat;
            // To is an array, but this constructor always addresses exactly one recipient.
            To = new[] { toWhat };
            // A new GUID string per message gives each command its own id.
            Id = Guid.NewGuid().ToString();
            Type = "message";
            // The timestamp is taken when the object is constructed.
            Timestamp = Helper.GetTimestamp();
            Content = new InteractiveCommandContent
            {
                Topic = "command",
                Data = new InteractiveCommandContentData
                {
                    Network = network,
                    Dst = dst,
                    Cmd = cmd,
                    Desc = desc
                }
            };
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public InteractiveCommandContent Content { get; set; }
    }

    [Serializable]
    [DataContract]
    class InteractiveCommandContent
    {
        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "topic")]
        public string Topic { get; set; }

        [DataMember(IsRequired = true)]
        [JsonProperty(PropertyName = "data")]
        public InteractiveCommandContentData Data { get; set; }
    }

    [Serializable]
    [DataContract]
    class InteractiveCommandContentData
    {
        [JsonProperty(PropertyName = "network")]
        [DataMember(IsRequired = true)]
        public string Network { get; set; }

        [JsonProperty(PropertyName = "dst")]
        [DataMember(IsRequired = true)]
        public string Dst { get; set; }

        [JsonProperty(PropertyName = "cmd")]
        [DataMember(IsRequired = true)]
        public string Cmd { get; set; }

        [JsonProperty(PropertyName = "desc")]
        [DataMember(IsRequired = true)]
        public string Desc { get; set; }
    }
}
