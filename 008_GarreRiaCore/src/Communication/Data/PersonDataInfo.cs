using System;
using System.Runtime.Serialization;

namespace GarreRia.Core.Communication.Data
{
    /// <summary>
    /// 人员数据。
    /// </summary>
    [Serializable]
    [DataContract]
    internal class PersonDataInfo
    {
    }
}
