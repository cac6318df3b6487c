/*
 * Base for heartbeat messages, reusing the WebSocket envelope without adding fields.
 */
using System;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class WSHeartInfo : WSBasicInfo
    {
        public WSHeartInfo() :base()
        {

        }
    }
}
