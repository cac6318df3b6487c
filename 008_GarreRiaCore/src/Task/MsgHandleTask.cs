/*
 * Drives the message-server session after login. Execute connects, subscribes to pushed
 * invitations and sends a registration; a successful registration reply triggers an "online"
 * attendance message. Stop sends "offline", stops any room task, unsubscribes and disconnects. A
 * pushed remote-debug invitation stores the room details, records the inviting expert on the
 * shared WSCommunication instance and shows an accept/reject dialog on its own thread. Accepting
 * creates or reuses a room task and starts it with the login data, and the room-task queries
 * return false while no room task exists.
 */
using System;
using System.Threading;
using System.Windows;

using GarreRia.Core.Communication;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.Model;
using GarreRia.Core.Window;
using GarreRia.Core.Utility;
using GarreRia.Core.ViewModel;
using GarreRia.Core.Packages;
using GarreRia.Core.Interface;

namespace GarreRia.Core.Task
{
    class MsgHandleTask : ITask
    {
        /// <summary>
        /// Created on the first accepted invitation and reused after that. The query methods below
        /// pass through to it and report false while it is null.
        /// </summary>
        private ITask _roomHandleTask;

        public object Execute(object parameter)
        {
            // A parameter that is not a LoginDataInfo throws here; null skips all setup and
            // returns null.
            LoginDataInfo loginInfo = (LoginDataInfo)parameter;
            if (loginInfo != null)
            {

                if (WSCommunication.Instance != null)
                {
                    WSCommunication.Instance.MsgServersConnect(loginInfo);

                    WSCommunication.Instance.MsgServersWebSocket.ActivePushMsgMgr.InviteExpertHandler +=
                        InviteExpertActivePushHandler;
                }
                
                // Runs even when there is no WSCommunication instance, in which case
                // Register_MsgServers sends nothing.
                Register_MsgServers(loginInfo.UserId, loginInfo.SID);
            }

            return null;
        }

        public void Stop()
        {
            if (WSCommunication.Instance != null)
            {
                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                {
                    // Sent before MsgServersDisconnect so the offline notice goes out while the
                    // connection is still open.
                    AttendanceRequestInfo attendanceRequestInfo = new AttendanceRequestInfo(loginInfo.UserId, "offline");
                    WSCommunication.Instance.MsgServersSend(attendanceRequestInfo, OnResponse_MsgServersAttendance);
                }

                RoomHandleTask roomHandleTask = _roomHandleTask as RoomHandleTask;
                if (roomHandleTask != null) roomHandleTask.Stop();

                // Unsubscribing keeps a later Execute on the same instance from adding a second
                // handler.
                WSCommunication.Instance.MsgServersWebSocket.ActivePushMsgMgr.InviteExpertHandler -=
                    InviteExpertActivePushHandler;
                
                WSCommunication.Instance.MsgServersDisconnect();
            }
        }
        
        public Boolean GetCommunicationState()
        {
            RoomHandleTask roomHandleTask = _roomHandleTask as RoomHandleTask;
            return (roomHandleTask != null) && roomHandleTask.GetCommunicationState();
        }

        public Boolean DebugRoom_SendCmd(string sNet, string dst, string data)
        {
            RoomHandleTask roomHandleTask = _roomHandleTask as RoomHandleTask;
            return (roomHandleTask != null) && roomHandleTask.DebugRoom_SendCmd(sNet, dst, data);
        }

        public Boolean GetDestAddress(out string boxDest)
        {
            // An out parameter must be set on every path, including when there is no room task.
            boxDest = "";
            RoomHandleTask roomHandleTask = _roomHandleTask as RoomHandleTask;
            return (roomHandleTask != null) && roomHandleTask.GetDestAddress( out boxDest);
        }

        private RoomInfo _roomInfo;

        /// <summary>
        /// Created lazily and cleared after being handed to the room task, so each invitation fills
        /// a fresh instance.
        /// </summary>
        private RoomInfo RoomInfo
        {
            get { return _roomInfo ?? (_roomInfo = new RoomInfo()); }
        }

        #region Msgservers WebSocket

        private void Register_MsgServers(string userId, string sid)
        {
            try
            {
                // When MsgServersConnectState is false, nothing is sent, so no online notice
                // follows either.
                if (WSCommunication.Instance != null && WSCommunication.Instance.MsgServersConnectState)
                {
                    RegisterRequestInfo regReqInfo = new RegisterRequestInfo(userId, sid);
                    WSCommunication.Instance.MsgServersSend(regReqInfo, OnResponse_MsgServersRegist);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// bResp false means no reply arrived in time. Otherwise the reply must pass CheckJsonValid
        /// for "regist" before it is parsed.
        /// </summary>
        private void OnResponse_MsgServersRegist(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"MsgServers regist\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            String cmd = "regist";
            bool bValid = Helper.CheckJsonValid(respPack.ResponseMsg, cmd);
            if (!bValid)
            {
                return;
            }

            ParseJsonRegist_MsgServersRegist(respPack.ResponseMsg);
        }
        private void ParseJsonRegist_MsgServersRegist(string jsonMsg)
        {
            if (WSCommunication.Instance == null)
            {
                return;
            }

            IDataParser parser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeRegist);
            if (parser != null)
            {
                RegisterResponseInfo resInfo = (RegisterResponseInfo)parser.ParseResponseString(jsonMsg);
                // Any code/msg pair other than "0"/"ok" stops here, so the online notice is sent
                // only after a successful registration.
                if (resInfo.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"MsgServers regist\" failed!" );
                    return;
                }

                Helper.TraceInfo("Debug", "Parser json \"MsgServers present\" success!" );

                LoginDataInfo logInfo = WSCommunication.Instance.LoginInfo;

                if (logInfo != null)
                {
                    AttendanceRequestInfo attendanceRequestInfo = new AttendanceRequestInfo(logInfo.UserId, "online");
                    WSCommunication.Instance.MsgServersSend(attendanceRequestInfo, OnResponse_MsgServersAttendance);
                }
            }
        }

        /// <summary>
        /// Handles replies to both the online and the offline notices; each reply is checked
        /// against "present".
        /// </summary>
        private void OnResponse_MsgServersAttendance(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"MsgServers present\" time out");
                return;
            }

            Helper.TraceInfo("Debug", respPack.ResponseMsg);

            String cmd = "present";
            bool bValid = Helper.CheckJsonValid(respPack.ResponseMsg, cmd);
            if (!bValid)
            {
                return;
            }

            ParseJsonRegist_MsgServersAttendance(respPack.ResponseMsg);
        }

        private void ParseJsonRegist_MsgServersAttendance(string jsonMsg)
        {
            IDataParser parser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAttendance);
            if (parser != null)
            {
                AttendanceResponseInfo resInfo = (AttendanceResponseInfo)parser.ParseResponseString(jsonMsg);
                if (resInfo != null)
                {
                    if (resInfo.Content.IsErrorResponse())
                    {
                        Helper.TraceInfo("Error", "Parser json \"MsgServers present\" failed!" );
                        return;
                    }

                    Helper.TraceInfo("Debug", "Parser json \"MsgServers present\" success!" );
                }
            }
        }

        /// <summary>
        /// Push messages are matched by substring. The ack check must come first:
        /// "remote_debug_invite" is contained in "remote_debug_invite_ack", so the invitation
        /// branch would otherwise catch acknowledgements too. An ack closes any open invitation
        /// dialog.
        /// </summary>
        private void InviteExpertActivePushHandler(object source, ActPushEventArgs args)
        {
            if (args.PushMsg == null) return;

            Helper.TraceInfo("Debug", args.PushMsg);

            const String type = "message";
            if (args.PushMsg.Contains("remote_debug_invite_ack"))
            {
                HideInteractiveTipPlusWindow();
            }
            else if (args.PushMsg.Contains("remote_debug_invite") && args.PushMsg.Contains(type))
            {
                ParseJsonInviteExpertRequestActivePush(args.PushMsg);
            }
        }

        private void ParseJsonInviteExpertRequestActivePush(string jsonMsg)
        {
            IDataParser parser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeInviteExpertRequest);
            if (parser != null)
            {
                InviteExpertRequestInfo resInfo = (InviteExpertRequestInfo)parser.ParseResponseString(jsonMsg);
                if (resInfo != null)
                {
                     // Room details go into the lazily created RoomInfo and wait there until the
                     // user accepts.
                     RoomInfo.RoomId = resInfo.Content.Data.Room.RoomId;
                     RoomInfo.RoomName = resInfo.Content.Data.Room.RoomName;
                     RoomInfo.RoomPwd = resInfo.Content.Data.Room.RoomPwd;

                    ExpertViewModel expert = new ExpertViewModel
                    {
                        Uid = resInfo.From,
                        UserName = resInfo.Content.Data.Name
                    };

                    // Shared through WSCommunication so AcceptInviteExpert and RejectInviteExpert
                    // know whom to answer.
                    WSCommunication.Instance.SelectExpertViewModel = expert;

                    // Dialog text and button labels come from application resources; the left
                    // button accepts and the right one rejects.
                    ShowInteractiveTipPlusWindow(resInfo.From + " " + 
                        (String)Application.Current.FindResource("InviteYouToRemotelyAssist"), 
                        (String)Application.Current.FindResource("buttonAgree"),
                        (String)Application.Current.FindResource("buttonRefused"), 
                        AcceptInviteExpert,
                        RejectInviteExpert);
                }
            }
        }

        #endregion

        #region Popup Window

        private void ShowInteractiveTipPlusWindow(string stat, string lbtn, string rbtn, OnInteractiveTipBtnClick lClick, OnInteractiveTipBtnClick rClick)
        {
            InteractivePlusTipInfo info = new InteractivePlusTipInfo
            {
                LeftBtnMsg = lbtn,
                RightBtnMsg = rbtn,
                StateMsg = stat,
                LeftBtnClick = lClick,
                RightBtnClick = rClick
            };

            // WPF windows need an STA thread, so the dialog gets its own. As a background thread,
            // it does not keep the process alive.
            ParameterizedThreadStart ts = ShowInteractiveTipPlusWindow;
            Thread thread = new Thread(ts)
                {
                    IsBackground = true
                };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(info);
        }

        /// <summary>
        /// Non-null only while a dialog is open. It limits display to one dialog at a time and lets
        /// an ack close it.
        /// </summary>
        private InteractiveTipPlusWindow _interactiveTipPlusWindow;

        private  void HideInteractiveTipPlusWindow()
        {
            if (_interactiveTipPlusWindow != null)
            {
                _interactiveTipPlusWindow.CloseWindow();
                _interactiveTipPlusWindow = null;
            }
        }

        private  void ShowInteractiveTipPlusWindow(object info)
        {
            InteractivePlusTipInfo iInfo = info as InteractivePlusTipInfo;

            // A second invitation that arrives while a dialog is open is not shown, although its
            // room details and expert have already replaced the earlier ones.
            if (iInfo != null && _interactiveTipPlusWindow == null)
            {
                InteractiveTipPlusWindow window = new InteractiveTipPlusWindow();
                window.SetWindowInfo( iInfo);
                _interactiveTipPlusWindow = window;
                // ShowDialog blocks this thread until the window closes, and the field is cleared
                // after that.
                window.ShowDialog();
                _interactiveTipPlusWindow = null;
            }
        }

        /// <summary>
        /// Does nothing if no expert was recorded or no login data exists.
        /// </summary>
        private void RejectInviteExpert()
        {
            if (WSCommunication.Instance.SelectExpertViewModel != null)
            {
                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;

                if (loginInfo != null)
                {
                    Helper.InviteExpertReponseCmd(loginInfo.UserId, WSCommunication.Instance.SelectExpertViewModel.Uid, "reject");
                }
            }
        }

        private void AcceptInviteExpert()
        {
            if (WSCommunication.Instance.SelectExpertViewModel != null)
            {
                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;

                if (loginInfo != null)
                {
                    Helper.InviteExpertReponseCmd(loginInfo.UserId, WSCommunication.Instance.SelectExpertViewModel.Uid, "accept");

                    // The room task starts only after the accept answer has been sent.
                    DoRoomHandle();
                }
            }
        }

        private void DoRoomHandle()
        {
            if (_roomHandleTask == null)
            {
                _roomHandleTask = TaskFactory.CreateTask(TaskType.TaskTypeRoomHandle);
            }

            if (_roomHandleTask != null)
            {
                RoomHandleTask roomHandleTask = _roomHandleTask as RoomHandleTask;
                roomHandleTask.SetRoomInfo(RoomInfo);
                // Cleared after the hand-over so the next invitation fills a new RoomInfo instead
                // of the one given to this task.
                _roomInfo = null;

                // The room task is started with the current login data each time an invitation is
                // accepted, including when the task is reused.
                _roomHandleTask.Execute(WSCommunication.Instance.LoginInfo);
            }
        }

        #endregion
    }
}
