/*
 * Maps a TaskType to a new ITask for login, message handling or room handling. Each call builds a
 * new instance. Any other value falls to the default branch and returns null, so callers must
 * check the result before use.
 */
using GarreRia.Core.Model;

namespace GarreRia.Core.Task
{
    /// <summary>
    /// 任务工厂类
    /// </summary>
    static class TaskFactory
    {
        /// <summary>
        /// 创建具体的任务
        /// </summary>
        /// <param name="taskType"></param>
        /// <returns></returns>
        public static Interface.ITask CreateTask(TaskType taskType)
        {
            Interface.ITask task = null;
            switch (taskType)
            {
                //login
                case TaskType.TaskTypeLogin:
                    task = new LoginTask();
                    break;
                //消息服务
                case TaskType.TaskTypeMsgHandle:
                    task = new MsgHandleTask();
                    break;
                //房间服务
                case TaskType.TaskTypeRoomHandle:
                    task = new RoomHandleTask();
                    break;
                default:
                    break;

            }//switch (taskType)

            return task;

        }
    }
}
