using System;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// 调试室推送的数据项；其字段不被读取。
    /// </summary>
    [Serializable]
    [DataContract]
    internal class DebugRoomDataInfo
    {
    }
}
