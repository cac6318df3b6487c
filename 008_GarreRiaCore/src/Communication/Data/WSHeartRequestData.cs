/*
 * Gives a ping message an empty content object with no fields to fill.
 */
using System;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    [Serializable]
    [DataContract]
    class WSHeartRequestData
    {
        public WSHeartRequestData()
        {

        }
    }
}
