/*
 * Keeps one shared holder for two WebSocket clients: one for the room debug service and one for
 * the message service. It also holds the login info and the remote link state. The connect methods
 * create a client, hook its error and message events and its push handlers, and the disconnect
 * methods unhook them and dispose the client. A send that expects a reply first registers a
 * PackageGroup with a running timeout on the socket, then sends the serialized JSON. Pushed
 * commands from the room socket are passed to ICommunicationInterop.OnRecvData, and kick pushes
 * aimed at the current user close the host. MsgServersConnect stores LoginInfo, which the room
 * client copies when RoomDebugConnect creates it.
 */
using System;
using GarreRia.Core.Model;
using GarreRia.Core.Interface;
using GarreRia.Core.Utility;
using GarreRia.Core.Packages;
using GarreRia.Core.ViewModel;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Communication.DataParser;

namespace GarreRia.Core.Communication
{
    /// <summary>
    /// websocket通讯类
    /// </summary>
    sealed class WSCommunication
    {
        #region 单例

        /// <summary>
        /// Created eagerly by the static initializer, so the null-coalescing in Instance only acts
        /// if this field were ever null.
        /// </summary>
        static WSCommunication _instance = new WSCommunication();

        private WSCommunication()
        {
            // Starting false means the first assignment of true to AssistanceValid passes its
            // equality check and raises a connection-changed notification.
            _bAssistanceValid = false;
            // Built once here; the private setter means no code shown in this class replaces it,
            // which GetDestAddress in RoomHandleTask relies on.
            EvbevioLinkInfo = new EvbevioLinkInfo();
        }

        public static WSCommunication Instance
        {
            get
            {
                return _instance ?? (_instance = new WSCommunication());
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Both clients are null until their connect method runs and are set back to null on
        /// disconnect. The state properties and send methods treat null as not connected.
        /// </summary>
        WebSocketClient _roomDebugWebSocket;    //房间服务的websocket
        WebSocketClient _msgServersWebSocket;   //消息服务的websocket

        /// <summary>
        /// Optional host callback; every log, receive and close call checks it for null first, so
        /// without it the class works silently.
        /// </summary>
        ICommunicationInterop _communicationInterop; //上位机通讯接口

        LoginDataInfo _loginInfo;   //登录的相关信息
        /// <summary>
        /// Change this only through AssistanceValid, because only the setter raises the
        /// connection-changed notification.
        /// </summary>
        bool _bAssistanceValid;     // 远程控制器--工控机车之间的连接状态 

        #endregion

        #region Properties

        /// <summary>
        /// 登录信息
        /// </summary>
        public LoginDataInfo LoginInfo
        {
            get { return _loginInfo; }
            set { _loginInfo = value; }
        }

        /// <summary>
        /// 房间服务的连接状态
        /// </summary>
        public bool RoomDebugConnectState
        {
            get
            {
                // Null means never connected or already disconnected, so the state reads false
                // instead of throwing.
                if (_roomDebugWebSocket == null) return false;
                return _roomDebugWebSocket.ConnectState;
            }
        }

        /// <summary>
        /// 消息服务的连接状态
        /// </summary>
        public bool MsgServersConnectState
        {
            get
            {
                if (_msgServersWebSocket == null) return false;
                return _msgServersWebSocket.ConnectState;
            }
        }

        /// <summary>
        /// 房间服务的socket
        /// </summary>
        public WebSocketClient RoomDebugWebSocket
        {
            get { return _roomDebugWebSocket; }
        }

        /// <summary>
        /// 消息服务的socket
        /// </summary>
        public WebSocketClient MsgServersWebSocket
        {
            get { return _msgServersWebSocket; }
        }

        /// <summary>
        /// 当前是否远程连接状态
        /// </summary>
        public bool AssistanceValid
        {
            get { return _bAssistanceValid; }
            set
            {
                // Repeating the same value raises nothing; for example, setting true twice
                // notifies the host once.
                if (_bAssistanceValid == value)
                    return;

                _bAssistanceValid = value;

                // The bool is mapped to CONNECTED or DISCONNECTED by ConnectStateEventArgs, with
                // an empty error message.
                ConnectStateEventArgs args = new ConnectStateEventArgs(value, "");
                ConnectStatePushHandler(args);
            }
        }

        /// <summary>
        /// 通讯接口
        /// </summary>
        public ICommunicationInterop CommunicationInterop
        {
            get { return _communicationInterop; }
            set { _communicationInterop = value; }
        }

        /// <summary>
        /// 远程调试者信息
        /// </summary>
        public PersonViewModel SelectPersonViewModel { get; set; }

        /// <summary>
        /// 当前的专家信息
        /// </summary>
        public ExpertViewModel SelectExpertViewModel { get; set; }

        /// <summary>
        /// 远程信息
        /// </summary>
        public EvbevioLinkInfo EvbevioLinkInfo { get; private set; }

        #endregion

        #region -- 房间服务的websocket操作---

        public void RoomDebugConnect()
        {
            // The client copies the current _loginInfo at creation, so LoginInfo must already be
            // set; a later change to LoginInfo does not reach this client.
            _roomDebugWebSocket = new WebSocketClient("ws://debug-server.example:8001/drs") { LoginInfo = _loginInfo };
            _roomDebugWebSocket.Connect();

            //上报dll的状态
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(5, "Open Room webSocket", DateTime.Now);
            }

            // RoomDebugDisconnect removes exactly these three subscriptions.
            _roomDebugWebSocket.OnErrorEvent += OnRoomWebSocketError;
            _roomDebugWebSocket.OnMessageEvent += OnRoomWebSocketMessage;
            //打开推送消息
            _roomDebugWebSocket.ActivePushMsgMgr.CommandHandler += RecvCommandActivePushHandler;

        }

        public void RoomDebugDisconnect()
        {
            if (_roomDebugWebSocket == null) return;

            // Unsubscribing before Dispose stops the shared singleton's handlers from being called
            // by a client that is being torn down.
            _roomDebugWebSocket.OnErrorEvent -= OnRoomWebSocketError;
            _roomDebugWebSocket.OnMessageEvent -= OnRoomWebSocketMessage;
            _roomDebugWebSocket.ActivePushMsgMgr.CommandHandler -= RecvCommandActivePushHandler;

            _roomDebugWebSocket.Dispose();

            //上报dll的状态
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(6, "Close Room webSocket", DateTime.Now);
            }
            // Clearing the field makes RoomDebugConnectState false and turns every later room send
            // into a no-op until the next connect.
            _roomDebugWebSocket = null;

        }

        public void LeaveRoom(string roomId, OnResponseWork onResponse)
        {
            LoginDataInfo loginInfo = LoginInfo;
            if (loginInfo != null)
            {
                // Without login info nothing is sent and onResponse is never called.
                LeaveRoomRequestInfo leaveRoomInfo = new LeaveRoomRequestInfo(loginInfo.UserId, roomId);
                RoomDebugSend(leaveRoomInfo, onResponse);
            }
        }

        /// <summary>
        /// 判断当前Uid是否为自己
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool CheckCurrentId(string uid)
        {
            // Returns false for a null uid and also when no one is logged in.
            if (uid == null) return false;
            LoginDataInfo loginInfo = LoginInfo;

            if (loginInfo != null && uid == loginInfo.UserId) return true;
            return false;
        }

        public void ExpertAssistanceCmd(string cmd)
        {
            // Returns silently when the room socket is down or no remote person is selected, so
            // callers get no signal that nothing was sent.
            if (!this.RoomDebugConnectState)
                return;

            if (this.SelectPersonViewModel == null)
                return;

            LoginDataInfo loginInfo = this.LoginInfo;

            if (loginInfo != null)
            {
                AssistanceExpertDataInfo assistanceExpertInfo = new AssistanceExpertDataInfo(
                    loginInfo, WSCommunication.Instance.SelectPersonViewModel.UserId, cmd, "");
                RoomDebugSend(assistanceExpertInfo);
            }
        }

        public void CancelInviteExpert()
        {
            // Needs a selected expert; the "cancel" reply is sent through
            // Helper.InviteExpertReponseCmd, not through either socket here.
            if (this.SelectExpertViewModel == null) return;

            LoginDataInfo loginInfo = this.LoginInfo;
            if (loginInfo != null)
            {
                //发送取消协助
                Helper.InviteExpertReponseCmd(loginInfo.UserId, this.SelectExpertViewModel.Uid, "cancel");
            }
        }

        /// <summary>
        /// 房间服务的数据发送
        /// </summary>
        /// <param name="sendInfo"></param>
        /// <param name="onResponse"></param>
        public void RoomDebugSend(object sendInfo, OnResponseWork onResponse)
        {
            // When the socket is down, the group is never registered, so onResponse is not called
            // at all, not even with a timeout.
            if (_roomDebugWebSocket == null || !_roomDebugWebSocket.ConnectState) return;

            PackageGroup packageGroup = new PackageGroup();
            // sendInfo must derive from WSBasicInfo, or this cast throws InvalidCastException.
            packageGroup.RequestPack.Pack = (WSBasicInfo)sendInfo;
            packageGroup.OnResponse += onResponse;
            // The timer is started and the group is registered before sending, so a quick reply
            // can already be matched to a pending request.
            packageGroup.TimeOut.StartTime();
            _roomDebugWebSocket.AddPacketGroup(packageGroup);
            //发送数据
            string sendData = Helper.SerializeToJsonString(sendInfo);
            RoomDebugSend(sendData);
            Helper.TraceInfo("Debug", sendData);
        }

        /// <summary>
        /// 房间服务的数据发送
        /// </summary>
        /// <param name="sendInfo"></param>
        public void RoomDebugSend(object sendInfo)
        {
            // Fire-and-forget variant: no group is registered, so any reply is not matched here.
            if (_roomDebugWebSocket == null || !_roomDebugWebSocket.ConnectState) return;

            string sendData = Helper.SerializeToJsonString(sendInfo);
            RoomDebugSend(sendData);
            Helper.TraceInfo("Debug", sendData);

        }

        /// <summary>
        /// 发送json格式的数据
        /// </summary>
        /// <param name="data"></param>
        private void RoomDebugSend(string data)
        {
            // Checked again because this overload is the single point of writing for both public
            // room send paths.
            if (_roomDebugWebSocket == null || !_roomDebugWebSocket.ConnectState) return;

            _roomDebugWebSocket.Send(data);
            if (_communicationInterop != null)
            {
                // Every outgoing room payload is reported to the host log with code 7. Room events
                // use codes 5 to 9, and message events use 0 to 4.
                _communicationInterop.WriteLog(7, data, DateTime.Now);
            }
        }

        /// <summary>
        /// websocket处理的路径
        /// </summary>
        /// <param name="errorMessage"></param>
        private void OnRoomWebSocketError(string errorMessage)
        {
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(9, errorMessage, DateTime.Now);
            }

        }

        /// <summary>
        /// websocket处理的路径
        /// </summary>
        /// <param name="message"></param>
        private void OnRoomWebSocketMessage(string message)
        {
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(8, message, DateTime.Now);
            }
        }

        #endregion

        #region  -- 消息服务的websocket操作 --

        public void MsgServersConnect(LoginDataInfo userInfo)
        {
            // Stores the user as the shared login info that the room socket, LeaveRoom and
            // requests built in RoomHandleTask read later.
            LoginInfo = userInfo;

            // Same lifecycle as the room client. The user passed in is copied to the client
            // directly.
            _msgServersWebSocket = new WebSocketClient("ws://debug-server.example:8001/herald") { LoginInfo = userInfo };
            _msgServersWebSocket.Connect();

            //上报dll的状态
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(0, "Open Msg websocket", DateTime.Now);
            }

            _msgServersWebSocket.OnErrorEvent += OnMsgWebSocketError;
            _msgServersWebSocket.OnMessageEvent += OnMsgWebSocketMessage;
            //打开推送消息
            _msgServersWebSocket.ActivePushMsgMgr.KickHandler += KickActivePushHandler;

        }

        public void MsgServersDisconnect()
        {
            if (_msgServersWebSocket == null) return;

            _msgServersWebSocket.OnErrorEvent -= OnMsgWebSocketError;
            _msgServersWebSocket.OnMessageEvent -= OnMsgWebSocketMessage;
            // Mirrors the three subscriptions made in MsgServersConnect.
            _msgServersWebSocket.ActivePushMsgMgr.KickHandler -= KickActivePushHandler;

            _msgServersWebSocket.Dispose();

            //上报dll的状态
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(1, "Close Msg websocket", DateTime.Now);
            }

            // Clearing the field makes MsgServersConnectState false and later message sends
            // no-ops.
            _msgServersWebSocket = null;
        }

        /// <summary>
        /// 消息服务的数据发送
        /// </summary>
        /// <param name="sendInfo"></param>
        /// <param name="onResponse"></param>
        public void MsgServersSend(object sendInfo, OnResponseWork onResponse)
        {
            // Returns before registering when disconnected, so onResponse is never invoked.
            if (_msgServersWebSocket == null || !_msgServersWebSocket.ConnectState) return;

            PackageGroup packageGroup = new PackageGroup();
            packageGroup.RequestPack.Pack = (WSBasicInfo)sendInfo;
            packageGroup.OnResponse += onResponse;
            packageGroup.TimeOut.StartTime();
            // Unlike the room version, sending then goes through the object overload, which
            // serializes and traces the request.
            _msgServersWebSocket.AddPacketGroup(packageGroup);
            //发送数据
            MsgServersSend(sendInfo);
        }

        /// <summary>
        /// 消息服务的数据发送
        /// </summary>
        /// <param name="sendInfo"></param>
        public void MsgServersSend(object sendInfo)
        {
            if (_msgServersWebSocket == null || !_msgServersWebSocket.ConnectState) return;

            //发送数据
            string sendData = Helper.SerializeToJsonString(sendInfo);
            // A string argument resolves to the private overload, which writes to the socket.
            MsgServersSend(sendData);
            Helper.TraceInfo("Debug", sendData);

        }

        /// <summary>
        /// 发送json格式的数据
        /// </summary>
        /// <param name="data"></param>
        private void MsgServersSend(string data)
        {
            if (_msgServersWebSocket == null || !_msgServersWebSocket.ConnectState) return;

            _msgServersWebSocket.Send(data);
            // 上报上位机log
            if (_communicationInterop != null)
            {
                // Outgoing message-service payloads are logged with code 2.
                _communicationInterop.WriteLog(2, data, DateTime.Now);
            }
        }

        /// <summary>
        /// websocket 处理的路径
        /// </summary>
        /// <param name="errorMessage"></param>
        private void OnMsgWebSocketError(string errorMessage)
        {
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(4, errorMessage, DateTime.Now);
            }
        }

        /// <summary>
        /// websocket 处理的路径
        /// </summary>
        /// <param name="message"></param>
        private void OnMsgWebSocketMessage(string message)
        {
            if (_communicationInterop != null)
            {
                _communicationInterop.WriteLog(3, message, DateTime.Now);
            }
        }

        #endregion

        #region 连接状态改变

        private void ConnectStatePushHandler(ConnectStateEventArgs args)
        {
            // The enum is logged as its integer value.
            string sLog = String.Format("连接状态状态变化--{0}", (int)args.ConnectState);
            Helper.TraceInfo("Info", sLog);

            if (_communicationInterop != null)
            {
                // The host receives the state as an int plus the error text.
                _communicationInterop.OnConnectionChanged((int)args.ConnectState, args.ErrorMessage);
            }

        }

        #endregion

        #region 推送消息


        private void RecvCommandActivePushHandler(object source, ActPushEventArgs args)
        {
            // A push without a message is dropped before logging.
            if (args.PushMsg == null) return;

            Helper.TraceInfo("Info", args.PushMsg);

            ParseJsonRecvCommandActivePush(args.PushMsg);

        }

        private void ParseJsonRecvCommandActivePush(string jsonMsg)
        {
            // If the factory returns no parser, the push is dropped silently.
            var dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeInteractiveCommand);

            if (dataParser != null)
            {

                // The parser is assumed to return InteractiveCommandDataInfo; any other type
                // throws here.
                InteractiveCommandDataInfo responseInfo = (InteractiveCommandDataInfo)dataParser.ParseResponseString(jsonMsg);

                if (responseInfo != null)
                {
                    if (_communicationInterop != null)
                    {
                        // Forwards the network, destination and command fields of the pushed
                        // command to the host.
                        _communicationInterop.OnRecvData(responseInfo.Content.Data.Network, responseInfo.Content.Data.Dst, responseInfo.Content.Data.Cmd);
                    }
                }
            }
        }


        private void KickActivePushHandler(object source, ActPushEventArgs args)
        {
            if (args.PushMsg == null) return;

            Helper.TraceInfo("Debug", args.PushMsg);

            string sFlag = "kick";
            // Only messages that Helper.CheckJsonValid accepts for the "kick" flag are parsed.
            if (!Helper.CheckJsonValid(args.PushMsg, sFlag))
                return;

            ParseJsonKickActivePush(args.PushMsg);

        }

        private void ParseJsonKickActivePush(string jsonMsg)
        {
            var dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeKickOurself);

            if (dataParser != null)
            {

                KickOurselfDataInfo responseInfo = (KickOurselfDataInfo)dataParser.ParseResponseString(jsonMsg);

                if (responseInfo != null)
                {
                    // An empty recipient list is ignored. Otherwise only the first recipient is
                    // compared with the logged-in user id.
                    if (responseInfo.To.Length == 0) return;
                    if (responseInfo.To[0] != LoginInfo.UserId)
                        return;

                    // The modal message box blocks until the user dismisses it, and only then is
                    // the host told to close.
                    System.Windows.MessageBox.Show((string)System.Windows.Application.Current.FindResource("msgHaveSameAccountLogin"));

                    if (_communicationInterop != null)
                    {
                        _communicationInterop.OnClose(true);
                    }
                }

            }

        }

        #endregion

    }

    /// <summary>
    /// Turns the assistance bool into a CommunicationState, plus optional error text, for
    /// ConnectStatePushHandler.
    /// </summary>
    class ConnectStateEventArgs : EventArgs
    {
        public ConnectStateEventArgs(bool bstate, string errorMsg = "")
        {
            this.ConnectState = (bstate) ? CommunicationState.CONNECTED : CommunicationState.DISCONNECTED;
            this.ErrorMessage = errorMsg;
        }

        public CommunicationState ConnectState
        {
            get; private set;
        }
        public string ErrorMessage
        {
            get; private set;
        }
    }
}
