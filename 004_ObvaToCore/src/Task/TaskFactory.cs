/*
 * Maps a task kind to a new ITask instance; only the login kind has one.
 */
using ObvaTo.Core.Interface;
using ObvaTo.Core.Model;

namespace ObvaTo.Core.Task
{
    internal static class TaskFactory
    {
        public static ITask CreateTask(TaskType taskType)
        {
            ITask result = null;
            switch (taskType)
            {
                case TaskType.TaskTypeLogin:
                    result = new LoginTask();
                    break;
                // Unknown kinds return null, which Login in EvbevioParamUpgrade treats as a
                // failure.
                default:
                    break;
            }
            return result;
        }
    }
}
