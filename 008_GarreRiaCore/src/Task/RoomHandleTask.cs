/*
 * Runs the room-service session for remote debugging as a chain of reply callbacks. Execute
 * connects the room socket and sends a register request with the user id and SID. A valid register
 * reply sets the registered flag and joins the room stored by SetRoomInfo. A valid join reply
 * sends a "busy" attendance on the message socket, marks the room valid, opens the remote debug
 * window on its own STA thread and clears the stored room. Each step starts only from the previous
 * reply, so SetRoomInfo must come before Execute. GetDestAddress and DebugRoom_SendCmd first check
 * the socket, the selected person and the assistance link.
 */
using System;
using GarreRia.Core.Interface;
using System.Windows;
using GarreRia.Core.Communication;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Packages;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.ViewModel;
using GarreRia.Core.Window;
using GarreRia.Core.Utility;
using GarreRia.Core.Model;
using System.Threading;


namespace GarreRia.Core.Task
{
    class RoomHandleTask : Interface.ITask
    {
        #region Fields

        /// <summary>
        /// Set only by the register reply; OpenWindow does nothing while it is false.
        /// </summary>
        bool _registedRoomFlag;

        /// <summary>
        /// Stop only drops this reference; the dialog is ended through CloseWindow on _window.
        /// </summary>
        Thread _thread;

        /// <summary>
        /// Created on the dialog thread inside ThreadProc, so it stays null until that thread runs.
        /// </summary>
        RemoteDebugWindow _window;

        /// <summary>
        /// Lazily created through the RoomInfo property and cleared after a successful join.
        /// </summary>
        RoomInfo _roomInfo;

        #endregion

        #region ITask Members

        public object Execute(object parameter)
        {
            // Reset on each run so that no window opens until a fresh register reply succeeds.
            _registedRoomFlag = false;

            if (WSCommunication.Instance != null)
            {
                //连接房间服务
                WSCommunication.Instance.RoomDebugConnect();
                //发送当前登录状态--register
                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                {
                    // Register_RoomDebug sends only if the socket already reports connected;
                    // otherwise the whole register, join and window chain never starts.
                    Register_RoomDebug(loginInfo.UserId, loginInfo.SID);
                }

            }

            return null;
        }

        public bool GetDestAddress(out string boxDest)
        {
            // boxDest is the empty string on every false return.
            boxDest = "";
            if (WSCommunication.Instance == null)
                return false;

            // Checks run in a fixed order, and only the first failing one logs its localized
            // message.
            if (!WSCommunication.Instance.RoomDebugConnectState)
            {
                Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgRoomServiceNotConnected"));
                return false;

            }
            if (WSCommunication.Instance.SelectPersonViewModel == null)
            {
                Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgNoInformationForRemoteDebuggers"));
                return false;
            }
            if (!WSCommunication.Instance.AssistanceValid)
            {
                Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgRemote control link not established"));
                return false;
            }

            // EvbevioLinkInfo is set in the WSCommunication constructor and has a private setter,
            // so this branch is taken once the checks above pass.
            if (WSCommunication.Instance.EvbevioLinkInfo != null)
            {
                boxDest = WSCommunication.Instance.EvbevioLinkInfo.DestAddress;
                return true;
            }

            return false;

        }

        public void Stop()
        {
            _thread = null;
            //关闭window
            if (_window != null)
            {
                _window.CloseWindow();
                _window = null;
            }
            //断开房间服务

            if (WSCommunication.Instance != null)
            {
                WSCommunication.Instance.RoomDebugDisconnect();
            }

        }

        //获取通讯状态
        public bool GetCommunicationState()
        {
            if (WSCommunication.Instance == null)
                return false;
            // True only when both the assistance link and the room socket are up.
            return (WSCommunication.Instance.AssistanceValid && WSCommunication.Instance.RoomDebugConnectState);
        }

        public void OpenWindow(RoomInfo roomInfo)
        {
            if (_registedRoomFlag)
            {
                //创建远程窗口
                ParameterizedThreadStart pts = new ParameterizedThreadStart(ThreadProc);
                _thread = new Thread(pts);
                // A background thread does not keep the process alive. WPF windows need an STA
                // thread, so the apartment is set before Start.
                _thread.IsBackground = true;
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.Start(roomInfo);
            }

        }

        #endregion

        #region 注册需要重启Websockt连接

        //注册
        void Register_RoomDebug(string userId, string sid)
        {
            try
            {
                // The send only happens while the room socket is connected; otherwise the call is
                // a no-op.
                if (WSCommunication.Instance != null && WSCommunication.Instance.RoomDebugConnectState)
                {
                    RegisterRequestInfo registerRequestInfo = new RegisterRequestInfo(
                         userId, sid);

                    //注册
                    WSCommunication.Instance.RoomDebugSend(registerRequestInfo, OnResponse_RoomDebugRegist);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the console; the caller is not told.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 等待回复
        /// </summary>
        /// <param name="bResp"></param>
        /// <param name="respPack"></param>
        void OnResponse_RoomDebugRegist(bool bResp, ReponsePackage respPack)
        {
            // A false bResp means the pending request timed out without a reply.
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"RoomDebug regist\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            string sFlag = "regist";
            // Only replies that CheckJsonValid accepts for the "regist" flag are parsed.
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, sFlag))
                return;

            ParseJsonRegist_RoomDebugRegist(respPack.ResponseMsg);

        }

        //解析数据
        void ParseJsonRegist_RoomDebugRegist(string jsonMsg)
        {
            var dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeRegist);

            if (dataParser != null)
            {

                RegisterResponseInfo responseInfo = (RegisterResponseInfo)dataParser.ParseResponseString(jsonMsg);

                // An error reply clears the registered flag and ends the chain before any join.
                if (responseInfo.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"RoomDebug regist\" failed!");
                    _registedRoomFlag = false;
                    return;
                }

                _registedRoomFlag = true;

                //加入房间
                JoinRoom(RoomInfo.RoomId, RoomInfo.RoomPwd);
            }
        }



        #endregion

        #region 将车间成员加入房间
        // 车间成员加入房间
        void JoinRoom(string roomid, string roompwd)
        {
            LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
            if (loginInfo != null)
            {
                JoinRoomRequestInfo joinRoomInfo = new JoinRoomRequestInfo(
                     loginInfo.UserId, roomid, roompwd, loginInfo.UserRole);

                WSCommunication.Instance.RoomDebugSend(joinRoomInfo, OnResponseJoinRoom);

            }

        }

        /// <summary>
        /// 回复包的处理
        /// </summary>
        /// <param name="bResp"></param>
        /// <param name="respPack"></param>
        void OnResponseJoinRoom(bool bResp, ReponsePackage respPack)
        {

            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"join_room\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            string sFlag = "join_room";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, sFlag))
                return;

            ParseJsonJoinRoom(respPack.ResponseMsg);
        }

        //解析数据
        void ParseJsonJoinRoom(string jsonMsg)
        {
            var dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeJoinRoom);

            if (dataParser != null)
            {

                JoinRoomResponseInfo responseInfo = (JoinRoomResponseInfo)dataParser.ParseResponseString(jsonMsg);

                if (responseInfo.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"join_room\" failed!");
                    return;
                }

                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                {
                    // 点击连接发送消息通信指令
                    AttendanceRequestInfo reterAttendanceRequestInfo = new AttendanceRequestInfo(
                         loginInfo.UserId, "busy");
                    // The attendance reply is only checked and logged; it does not gate the
                    // window.
                    WSCommunication.Instance.MsgServersSend(reterAttendanceRequestInfo, OnResponse_MsgServersAttendance);
                }

                // Marks the stored room valid before handing the same object to the window thread.
                RoomInfo.BValidRoom = true;

                //explore window
                OpenWindow(RoomInfo);

                // The window thread already holds the reference, so clearing the field only makes
                // the next RoomInfo access build a new object.
                _roomInfo = null;

            }
        }

        #endregion

        #region 命令到达情况
        /// <summary>
        /// 客户端接收到消息已经到达服务器
        /// </summary>
        /// <param name="bResp"></param>
        /// <param name="respPack"></param>
        void OnResponse_MsgServersAttendance(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"MsgServers present\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            string sFlag = "present";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, sFlag))
                return;

            ParseJsonRegist_MsgServersAttendance(respPack.ResponseMsg);

        }

        //解析数据
        void ParseJsonRegist_MsgServersAttendance(string jsonMsg)
        {
            var dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAttendance);

            if (dataParser != null)
            {

                AttendanceResponseInfo responseInfo = (AttendanceResponseInfo)dataParser.ParseResponseString(jsonMsg);

                if (responseInfo != null)
                {

                    // An error reply is logged; either way nothing else depends on this result.
                    if (responseInfo.Content.IsErrorResponse())
                    {
                        Helper.TraceInfo("Error", "Parser json \"MsgServers present\" failed!");
                        return;
                    }

                    Helper.TraceInfo("Debug", "Parser json \"MsgServers present\" success!");
                }
            }

        }
        #endregion

        #region 远程数据

        #region Room Info

        /// <summary>
        /// Never returns null; it creates an empty RoomInfo on first access.
        /// </summary>
        RoomInfo RoomInfo
        {
            get
            {
                return _roomInfo ?? (_roomInfo = new RoomInfo());
            }
        }

        /// <summary>
        /// Copies id, name and password into the stored object instead of keeping the caller's
        /// instance. A null argument is ignored, and BValidRoom is not copied.
        /// </summary>
        public void SetRoomInfo(RoomInfo roomInfo)
        {
            if (roomInfo != null)
            {
                RoomInfo.RoomId = roomInfo.RoomId;
                RoomInfo.RoomName = roomInfo.RoomName;
                RoomInfo.RoomPwd = roomInfo.RoomPwd;
            }
        }



        #endregion

        #region Thread

        void ThreadProc(object parameter)
        {
            RoomInfo roomInfo = parameter as RoomInfo;

            _window = new RemoteDebugWindow();

            //将窗口打开在右上角的位置
            double windowWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
            _window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            // Places the window 20 pixels from the right screen edge; for example, a screen 1920
            // wide and a window 400 wide give Left = 1500.
            _window.Left = windowWidth - _window.Width - 20;
            _window.Top = 200;

            _window.SetRoomInfo(roomInfo);

            // ShowDialog blocks this thread and runs its message loop until the window closes.
            _window.ShowDialog();

        }

        #endregion

        #region send command to room

        public bool DebugRoom_SendCmd(string sNet, string dst, string data)
        {
            if (WSCommunication.Instance == null)
                return false;

            try
            {
                // Same three guards, in the same order, as GetDestAddress.
                if (!WSCommunication.Instance.RoomDebugConnectState)
                {
                    Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgRoomServiceNotConnected"));
                    return false;

                }
                if (WSCommunication.Instance.SelectPersonViewModel == null)
                {
                    Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgNoInformationForRemoteDebuggers"));
                    return false;
                }
                if (!WSCommunication.Instance.AssistanceValid)
                {
                    Helper.TraceInfo("Error", (string)Application.Current.FindResource("msgRemote control link not established"));
                    return false;
                }

                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                {
                    InteractiveCommandDataInfo interactiveCommandInfo = new InteractiveCommandDataInfo(
                        loginInfo.UserId, WSCommunication.Instance.SelectPersonViewModel.UserId, data, dst, sNet, "");

                    // No response callback is registered. True is returned once the guards pass,
                    // whether or not login info allowed a send.
                    WSCommunication.Instance.RoomDebugSend(interactiveCommandInfo);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is printed to the console and reported to the caller as false.
                Console.WriteLine(ex.Message);
            }
            return false;
        }
        #endregion

        #endregion
    }
}
