/*
 * Public entry point that runs the login task and keeps its result; GetSid returns an empty string
 * until a login succeeds, and again after Close or a failed Login.
 */
using ObvaTo.Core.Model;
using ObvaTo.Core.Task;

namespace ObvaTo.Core
{
    public class EvbevioParamUpgrade
    {
        private  LoginDataInfo _userInfo;

        public bool Close()
        {
            _userInfo = null;
            return true;
        }

        public bool Login()
        {
            _userInfo = null;
            var task = TaskFactory.CreateTask(TaskType.TaskTypeLogin);

            if (task != null)
            {
                // Execute receives no parameter, and its result is cast straight to LoginDataInfo.
                _userInfo = (LoginDataInfo) task.Execute(null);
                return _userInfo != null;
               
            }

            return false;
        }

        public string GetSid()
        {
            return _userInfo == null ? "" : _userInfo.SID;
        }
    }
}
