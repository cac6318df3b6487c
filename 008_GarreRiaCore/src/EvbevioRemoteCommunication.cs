/*
 * Public entry point for the remote debugging link. The constructor hands the interop callback to
 * the WSCommunication singleton and loads a language file. Open runs the login task and, only when
 * that task yields a user, starts the message-handling task with that user. IsReady, Send and
 * GetDestAddress forward to that task and return false while none exists, so they work only
 * between a successful Open and Close.
 */
using GarreRia.Core.Communication;
using GarreRia.Core.Interface;
using GarreRia.Core.Model;
using GarreRia.Core.Task;
using GarreRia.Core.Utility;

namespace GarreRia.Core
{
    /// <summary>
    /// WCU交互操作类。
    /// </summary>
    public class EvbevioRemoteCommunication
    {
        /// <summary>
        /// Set by Login. It is null when no login has succeeded or after Close.
        /// </summary>
        private LoginDataInfo _userInfo;
        /// <summary>
        /// Created on the first successful Open and reused by later ones until Close clears it.
        /// </summary>
        private ITask _msgHandleTask;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="interop"></param>
        /// <param name="intLanguageLCID">传进来的语言ID.</param>
        public EvbevioRemoteCommunication(ICommunicationInterop interop,int intLanguageLCID)
        {
            WSCommunication.Instance.CommunicationInterop = interop;

            // Only these two LCIDs load a language file; for any other value this constructor
            // loads none.
            if (intLanguageLCID == 2052)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/zh-cn.xaml");
                
            }
            else if (intLanguageLCID == 2057)
            {
                LanguageHelper.LoadLanguageFile("pack://siteOfOrigin:,,,/langs/en-us.xaml");
            }
        }

        /// <summary>
        /// 打开连接。
        /// </summary>
        /// <returns>true/false，false: 表示连接失败。</returns>
        public bool Open()
        {
            bool ret = Login(string.Empty);
            if (ret)
            {
                DoMsgHandle();
            }

            return ret;
        }

        /// <summary>
        /// 登录。
        /// </summary>
        /// <param name="defaultUserId">默认填写的平台账号</param>
        /// <returns>true/false，false: 表示登录失败。</returns>
        public bool Login(string defaultUserId)
        {
            // Cleared first so that a failed login, or a missing login task, never leaves the
            // previous user in place.
            _userInfo = null;
            ITask loginTask = TaskFactory.CreateTask(TaskType.TaskTypeLogin);
            if (loginTask != null)
            {
                _userInfo = (LoginDataInfo)loginTask.Execute(defaultUserId);
                // The task's result is taken as the logged-in user, and a null result means the
                // login failed.
                return _userInfo != null;
            }
           
            return false;
        }

        /// <summary>
        /// 关闭连接，并释放资源。
        /// </summary>
        /// <returns>true/false，false: 表示关闭失败。</returns>
        public bool Close()
        {
            // Returns false when no message task was started, for example after Login alone, and
            // in that case leaves _userInfo as it is.
            if (_msgHandleTask != null)
            {
                var msgHandle = (MsgHandleTask) _msgHandleTask; 
                msgHandle.Stop();
                _userInfo = null;
                _msgHandleTask = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 查询是否可以互传数据（当远程调试室中的已邀请的远程专家报告了准备好后即为true）。
        /// 当返回true时，可以调用Send方法发送数据。
        /// </summary>
        public bool IsReady
        {
            get
            {
                var msgHandle = _msgHandleTask as MsgHandleTask;
                // The as-cast yields null before Open or after Close, so the property reads false
                // at those times.
                return (msgHandle != null) && msgHandle.GetCommunicationState();
            }
        }

        /// <summary>
        /// 发送数据。
        /// 注意，只有当IsReady属性返回true时才可以调用该方法。
        /// </summary>
        /// <param name="sNet">网络号。</param>
        /// <param name="dst">目标机地址。</param>
        /// <param name="data">数据。</param>
        public bool Send(string sNet, string dst, string data)
        {
            var msgHandle = _msgHandleTask as MsgHandleTask;
            return (msgHandle != null) && msgHandle.DebugRoom_SendCmd(sNet, dst, data);
        }

        /// <summary>
        /// 获取对端机器地址。
        /// </summary>
        /// <param name="boxDest">对端地址。</param>
        /// <returns>true/false。</returns>
        public bool GetDestAddress(out string boxDest)
        {
            // The out parameter must be assigned even when no task exists and the method returns
            // false.
            boxDest = "";
            var msgHandle = _msgHandleTask as MsgHandleTask;
            return (msgHandle != null) && msgHandle.GetDestAddress(out boxDest);
        }

        /// <summary>
        /// 消息处理任务。
        /// </summary>
        private void DoMsgHandle()
        {
            if (_msgHandleTask == null)
            {
                // Creation is tried only while the field is null; a null result keeps it null, and
                // a later Open tries again.
                _msgHandleTask = TaskFactory.CreateTask(TaskType.TaskTypeMsgHandle);
            }

            if (_msgHandleTask != null)
            {
                _msgHandleTask.Execute(_userInfo);
            }
        }
    }
}
