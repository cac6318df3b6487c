/*
 * Task kinds with fixed values 0, 1 and 2.
 */
namespace GarreRia.Core.Model
{
    /// <summary>
    /// 任务类型。
    /// </summary>
    internal enum TaskType
    {
        TaskTypeLogin = 0,
        TaskTypeMsgHandle = 1,
        TaskTypeRoomHandle = 2,
    }
}
