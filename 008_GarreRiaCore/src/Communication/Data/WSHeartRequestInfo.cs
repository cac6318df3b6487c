/*
 * Builds one heartbeat message: type "ping", sent from the given user to "system", with a fresh
 * GUID id, the current timestamp and empty content. WebSocketClient creates one each time its
 * heartbeat timer fires while connected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarreRia.Core.Utility;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class WSHeartRequestInfo : WSHeartInfo
    {
        public WSHeartRequestInfo(string userId)
            : base()
        {
            From = userId;
            var to = new List<string> { "system" };
            To = to.ToArray();
            Id = Guid.NewGuid().ToString();
            Type = "ping";
            Content = new WSHeartRequestData();
            Timestamp = Helper.GetTimestamp();
        }

        [JsonProperty(PropertyName = "content")]
        [DataMember(IsRequired = true)]
        public WSHeartRequestData Content { get; set; }
    }
}
