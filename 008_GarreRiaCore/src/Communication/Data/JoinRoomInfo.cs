/*
 * Makes the join-room messages WebSocket envelopes without adding fields of their own.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class JoinRoomInfo : WSBasicInfo
    {
        public JoinRoomInfo() :base()
        {

        }
    }
}
