/*
 * Keeps the state behind a room member list for a remote-debug session and drives the flows around
 * it. These flows are answering an invite, joining and leaving the room, loading members, and the
 * assistance handshake with another member, all through the shared WSCommunication instance.
 * Requests are sent with a callback that first checks for a timeout, then checks the JSON against
 * its topic, then parses it with a parser from DataParserFactory. Unprompted server pushes arrive
 * through event handlers: invites on the message-server socket, and notifications and assistance
 * on the room-debug socket. Member adds, clears and status lines are handed to the delegate given
 * to SetExecuteAction, and OwnerWindow must be assigned before any tip is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using GarreRia.Core.Communication;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Model.Data;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.Interface;
using GarreRia.Core.Model;
using GarreRia.Core.Packages;
using GarreRia.Core.Utility;
using GarreRia.Core.Window;

namespace GarreRia.Core.ViewModel
{
    /// <summary>
    /// PersonList ViewModel类
    /// </summary>
    internal class PersonListViewModel : ViewModelBase
    {
        /// <summary>
        /// Property names passed to OnPropertyChanged; each string must equal the name of the
        /// property it notifies, or bound views will not refresh.
        /// </summary>
        private static class PropertyName
        {
            public const string BInRoom = "BInRoom";
            public const string BNotInRoom = "BNotInRoom";
            public const string SelectedIndex = "SelectedIndex";
        }

        /// <summary>
        /// 父窗口，用于提示信息
        /// </summary>
        public PersonListControl OwnerWindow;

        /// <summary>
        /// remote debug viewModel
        /// </summary>
        private RemoteDebugViewModel _remoteDebugViewModel;

        /// <summary>
        /// 当前ListBox Item索引
        /// </summary>
        private int _selectedIndex = -1;

        /// <summary>
        /// person view model collection
        /// </summary>
        private readonly ObservableCollection<PersonViewModel> _personViewModelCollection;

        /// <summary>
        /// state msg info collection
        /// </summary>
        private readonly ObservableCollection<string> _stateMsgInfoCollection;

        /// <summary>
        /// do action
        /// </summary>
        private PersonListControl.DoActionHandler _action;

        /// <summary>
        /// in room flag
        /// </summary>
        private bool _bInRoom;

        /// <summary>
        /// interactive tips view modle
        /// </summary>
        private readonly InteractiveTipViewModel _interactiveTipViewModel;

        /// <summary>
        /// interactive tip plus
        /// </summary>
        private readonly InteractiveTipPlusViewModel _interactiveTipPlusViewModel;

        /// <summary>
        /// message box tip
        /// </summary>
        private readonly MessageBoxViewModel _messageBoxViewModel;
        

        /// <summary>
        /// 构造函数
        /// </summary>
        public PersonListViewModel()
        {
            // The backing field already starts false, so this assignment goes through the setter's
            // early return and raises no change notification.
            BInRoom = false;
            _personViewModelCollection = new ObservableCollection<PersonViewModel>();
            _stateMsgInfoCollection = new ObservableCollection<string>();
            _interactiveTipViewModel = new InteractiveTipViewModel();
            // The two-button tip model is given HideInteractiveTipPlusInfo as a callback at
            // construction.
            _interactiveTipPlusViewModel = new InteractiveTipPlusViewModel(HideInteractiveTipPlusInfo);
            _messageBoxViewModel = new MessageBoxViewModel();
            RoomInfo = new RoomInfo();

            // The room-debug notification and assistance handlers are subscribed here, and again
            // on each accepted invite. The invite handler on the message-server socket is removed
            // only by a forced LeaveRoom.
            AddDelegateMethod();
            WSCommunication.Instance.MsgServersWebSocket.ActivePushMsgMgr.InviteExpertHandler += InviteExpertActivePushHandler;
        }

        /// <summary>
        /// 设置Remote Debug ViewModel
        /// </summary>
        /// <param name="remoteDebugViewModel">参数</param>
        public void SetRemoteDebugViewModel(object remoteDebugViewModel)
        {
            // The as-cast leaves the field null for any argument that is not a
            // RemoteDebugViewModel. The leave response and the "break" assistance status later
            // call RemoteDebugBreak on this field.
            _remoteDebugViewModel = remoteDebugViewModel as RemoteDebugViewModel;
        }

        /// <summary>
        /// 获取专家房间信息
        /// </summary>
        public RoomInfo RoomInfo { get; private set; }

        /// <summary>
        /// 获取或设置是否专家进入了房间
        /// </summary>
        public bool BInRoom
        {
            get { return _bInRoom; }
            set
            {
                // Assigning the current value returns here, so bindings are not notified again for
                // a value that has not changed.
                if (_bInRoom == value)
                    return;
                _bInRoom = value;
                OnPropertyChanged(PropertyName.BInRoom);
                // BNotInRoom has no field of its own; it is derived from _bInRoom, so it is
                // notified together with BInRoom.
                OnPropertyChanged(PropertyName.BNotInRoom);
            }
        }

        /// <summary>
        /// 获取是否不在房间内
        /// </summary>
        public bool BNotInRoom
        {
            // Read-only inverse of BInRoom. It changes only when the BInRoom setter changes the
            // shared field.
            get { return !_bInRoom; }
        }

        /// <summary>
        /// 获取或设置人员列表中当前选中索引
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Same early return as BInRoom, so repeating a selection raises nothing.
                if (_selectedIndex == value)
                    return;
                _selectedIndex = value;
                OnPropertyChanged(PropertyName.SelectedIndex);
            }
        }

        /// <summary>
        /// 获取Person数据集合
        /// </summary>
        public ObservableCollection<PersonViewModel> PersonCollection
        {
            get { return _personViewModelCollection; }
        }

        /// <summary>
        /// 获取状态列表数据合集
        /// </summary>
        public ObservableCollection<string> StateMsgInfoCollection
        {
            get { return _stateMsgInfoCollection; }
        }

        /// <summary>
        /// 设置执行线程任务
        /// </summary>
        /// <param name="action">设置代理执行代理对象</param>
        public void SetExecuteAction(PersonListControl.DoActionHandler action)
        {
            _action = action;
        }

        /// <summary>
        /// 设置会议室信息
        /// </summary>
        /// <param name="roomInfo">房间信息</param>
        public void SetRoomInfo(RoomInfo roomInfo)
        {
            // A null room or one not marked valid is ignored, so the current room and BInRoom stay
            // as they were. A valid room is copied field by field into the existing RoomInfo
            // object instead of replacing it, so the RoomInfo reference stays the same.
            if (roomInfo != null && roomInfo.BValidRoom)
            {
                RoomInfo.RoomId = roomInfo.RoomId;
                RoomInfo.RoomName = roomInfo.RoomName;
                RoomInfo.RoomPwd = roomInfo.RoomPwd;
                RoomInfo.BValidRoom = roomInfo.BValidRoom;
                BInRoom = true;
            }
        }

        /// <summary>
        /// 获取当前会议室ID内所有成员信息
        /// </summary>
        public void GetRoomMembers()
        {
            // Nothing is sent until the room is valid. The members arrive later, through
            // OnResponseRoomMembers.
            if (RoomInfo.BValidRoom)
                GetRoomMembers(RoomInfo.RoomId);
        }

        /// <summary>
        /// 请求專家協助
        /// </summary>
        public void RequestAssistance()
        {
            // Sends the "request" assistance command, then shows a one-button tip whose button
            // calls CancelAssistance. The rest of the handshake arrives as pushes handled by
            // AssistanceActivePushHandler.
            WSCommunication.Instance.ExpertAssistanceCmd("request");
            ShowInteractiveTipInfo((string)System.Windows.Application.Current.FindResource("msgRequestingControl"),
                (string)System.Windows.Application.Current.FindResource("buttonCancel"), CancelAssistance);
        }

        /// <summary>
        /// 离开房间
        /// </summary>
        /// <param name="force">force离开</param>
        public void LeaveRoom(bool force = false)
        {
            // Does nothing when not in a room. Both tips are hidden before the leave request is
            // sent.
            if (BInRoom)
            {
                HideInteractiveTipInfo();
                HideInteractiveTipPlusInfo();
                OnResponseWork responseWorkHandlder = null;
                // With force, handlers are detached at once and a null callback is passed, so the
                // leave response is never processed. In that case BInRoom, the room info and the
                // member list are left as they are, and no "online" presence is sent.
                if (force)
                {
                    RemoveDelegateMethod();
                    WSCommunication.Instance.MsgServersWebSocket.ActivePushMsgMgr.InviteExpertHandler -= InviteExpertActivePushHandler;
                }
                else
                {
                    // Without force, all cleanup waits for OnResponseLeaveRoom, so until the
                    // server answers the view still shows the room.
                    responseWorkHandlder = OnResponseLeaveRoom;
                }
                WSCommunication.Instance.LeaveRoom(RoomInfo.RoomId, responseWorkHandlder);
            }
        }

        /// <summary>
        /// 请求寻求会议室成员响应函数
        /// </summary>
        /// <param name="bResp">标记是没有超时</param>
        /// <param name="respPack">响应包</param>
        private void OnResponseRoomMembers(bool bResp, ReponsePackage respPack)
        {
            // A false bResp marks a timeout; the response is logged and room state is left
            // untouched.
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"room_members\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "room_members";
            // A message that fails CheckJsonValid for this topic is dropped without parsing.
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonRoomMembers(respPack.ResponseMsg);
        }

        /// <summary>
        /// 解析房间人员响应json字符串
        /// </summary>
        /// <param name="jsonMsg">响应json消息</param>
        private void ParseJsonRoomMembers(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeRoomMembers);
            if (dataParser != null)
            {
                var responseMsg = (RoomMembersResponseInfo)dataParser.ParseResponseString(jsonMsg);
                // An error content is logged, and no member is added.
                if (responseMsg.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"room_members\" failed!");
                    return;
                }

                // Each returned user becomes a PersonViewModel. IsCurrentUser is set by comparing
                // the user id with the logged-in identity through CheckCurrentId.
                foreach (RoomMembersResponseContentDataUser item in responseMsg.Content.Data.Users)
                {
                    var personViewModel = new PersonViewModel(this)
                    {
                        UserName = item.UserName,
                        UserId = item.UserId,
                        Platform = item.Platform,
                        Role = item.Role,
                        Creator = item.Creator,
                        Status = item.Status,
                        IsCurrentUser = WSCommunication.Instance.CheckCurrentId(item.UserId)
                    };
                    // Each add goes through _action and the object overload of AddPerson, which
                    // skips names already in the list.
                    AddPerson(personViewModel);
                }
                // After the users are handed off, the first row is selected and the room is marked
                // as entered.
                SelectedIndex = 0;
                BInRoom = true;
            }
        }

        /// <summary>
        /// 获取房间指定ID人员列表
        /// </summary>
        /// <param name="roomid">房间ID</param>
        private void GetRoomMembers(string roomid)
        {
            LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
            // Without a login nothing is sent, so the member list stays as it is.
            if (loginInfo != null)
            {
                var info = new RoomMembersRequestInfo(loginInfo.UserId, roomid);
                WSCommunication.Instance.RoomDebugSend(info, OnResponseRoomMembers);
            }
        }

        /// <summary>
        /// 清除房间管理器中的人员
        /// </summary>
        private void ClearRoomMemberCollection()
        {
            if (_action != null)
            {
                // The clear is handed to _action so the collection is changed wherever that
                // delegate runs it. With no delegate set, the list is not cleared.
                var task = new ParameterizedThreadStart(ClearRoomMemberCollection);
                _action(task, null);
            }
        }

        /// <summary>
        /// 在房间中添加专家参与者对象
        /// </summary>
        /// <param name="personViewModel">专家对象</param>
        private void AddPerson(PersonViewModel personViewModel)
        {
            // The null check stops a null person from being queued at all.
            if (personViewModel == null)
                return;
            if (_action != null)
            {
                // ParameterizedThreadStart needs a void(object) method, so this binds to the
                // object overload, not to this method itself.
                var task = new ParameterizedThreadStart(AddPerson);
                _action(task, personViewModel);
            }
        }

        /// <summary>
        /// 在房间中添加专家参与者对象
        /// </summary>
        /// <param name="data">专家对象</param>
        private void AddPerson(Object data)
        {
            if (data == null)
                return;

            // Locks the collection so the duplicate check and the add happen together for each
            // queued person.
            lock (_personViewModelCollection)
            {
                var personViewModel = data as PersonViewModel;
                if (personViewModel != null)
                {
                    // Duplicates are found by user name only. For example, two users with
                    // different ids but the same name leave only the first one in the list.
                    if (IsPersonInRoom(personViewModel.UserName))
                        return;

                    PersonCollection.Add(personViewModel);

                    // Auto-request runs only for a person that was just added, never for a skipped
                    // duplicate.
                    CheckAutoRequest(personViewModel);
                    var strPrint = string.Format("当前PersonList列表人数:{0}", PersonCollection.Count);
                    Helper.TraceInfo("Info", strPrint);
                }
            }
        }

        /// <summary>
        /// 检测自动请求
        /// </summary>
        /// <param name="personViewModel"></param>
        private void CheckAutoRequest(PersonViewModel personViewModel)
        {
            // The current user is excluded, so AutoRequest is never started toward oneself.
            if (!personViewModel.IsCurrentUser)
                personViewModel.AutoRequest();
        }

        /// <summary>
        /// 清除会议室信息
        /// </summary>
        private void ClearRoomInfo()
        {
            // Room fields are cleared first, then the member clear is queued through _action.
            RoomInfo.ClearRoom();
            ClearRoomMemberCollection();
        }

        /// <summary>
        /// Leave Room相应函数
        /// </summary>
        /// <param name="bResp">标记是没有超时</param>
        /// <param name="respPack">响应包</param>
        private void OnResponseLeaveRoom(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"leave_room\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "leave_room";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonLeaveRoom(respPack.ResponseMsg);
            // RemoteDebugBreak runs after every valid leave_room response, even when
            // ParseJsonLeaveRoom returned early on an error content.
            _remoteDebugViewModel.RemoteDebugBreak();
        }

        /// <summary>
        /// 解析leave room相应json字符串
        /// </summary>
        /// <param name="jsonMsg">响应json消息</param>
        private void ParseJsonLeaveRoom(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeLeaveRoom);
            if (dataParser != null)
            {
                var responseMsg = (LeaveRoomResponseInfo)dataParser.ParseResponseString(jsonMsg);
                // An error content ends here, so the room stays marked as entered and the handlers
                // stay attached.
                if (responseMsg.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"leave_room\" failed!");
                    return;
                }

                // The order is: mark out of room and clear the room info and members, report
                // "online" presence to the message server, detach room-debug handlers, then drop
                // the room-debug connection.
                BInRoom = false;
                ClearRoomInfo();
                // Presence reporting, handler removal and disconnect are skipped when there is no
                // communication instance. The local room state is cleared anyway.
                if (WSCommunication.Instance != null)
                {
                    LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                    if (loginInfo != null)
                    {
                        var atdInfo = new AttendanceRequestInfo(loginInfo.UserId, "online");
                        WSCommunication.Instance.MsgServersSend(atdInfo, OnResponse_MsgServersAttendance);
                    }

                    RemoveDelegateMethod();
                    WSCommunication.Instance.RoomDebugDisconnect();
                }

                // Adds a status line for the current user with the leave text from the application
                // resources.
                UpdateStateList((string)System.Windows.Application.Current.FindResource("msgLeaveRemoteSession"));
            }
        }

        /// <summary>
        /// 更新状态列表
        /// </summary>
        /// <param name="info">信息</param>
        private void UpdateStateList(string info)
        {
            LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
            // Without a login no line is written, because the line needs the user name.
            if (loginInfo != null)
            {
                // A line reads "yyyy-MM-dd HH:mm:ss [user] info", on the 24-hour clock.
                string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                date += " [";
                date += loginInfo.UserName;
                date += "] ";
                date += info;
                // The assembled text goes through _action before it reaches the status collection.
                UpdateStateMsgList(date);
            }
        }

        /// <summary>
        /// 是否此人已在房间内
        /// </summary>
        /// <param name="strName">姓名</param>
        /// <returns>是否有此人</returns>
        private bool IsPersonInRoom(string strName)
        {
            // Uses exact, case-sensitive string equality on UserName, so names that differ only in
            // case count as different people.
            return _personViewModelCollection.Any(item => item.UserName == strName);
        }

        /// <summary>
        /// 清除房间列表成员容器
        /// </summary>
        /// <param name="data">参数</param>
        private void ClearRoomMemberCollection(Object data)
        {
            // Takes the same lock as AddPerson, so a clear cannot interleave with a duplicate
            // check and its add.
            lock (_personViewModelCollection)
            {
                PersonCollection.Clear();
            }
        }

        /// <summary>
        /// 加入房间
        /// </summary>
        /// <param name="roomid">房间ID</param>
        /// <param name="roompwd">房间口令</param>
        private void JoinRoom(string roomid, string roompwd)
        {
            LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
            if (loginInfo != null)
            {
                // The join request carries the caller's id and role and the room id and password
                // stored from the invite. The answer goes to OnResponseJoinRoom.
                var jsonCmd = new JoinRoomRequestInfo(loginInfo.UserId, roomid, roompwd, loginInfo.UserRole);
                WSCommunication.Instance.RoomDebugSend(jsonCmd, OnResponseJoinRoom);
            }
        }

        /// <summary>
        /// JonROOM响应函数
        /// </summary>
        /// <param name="bResp">标记是没有超时</param>
        /// <param name="respPack">响应包</param>
        private void OnResponseJoinRoom(bool bResp, ReponsePackage respPack)
        {
            // On timeout the room is neither marked valid nor entered.
            if (!bResp)
            {
                Helper.TraceInfo("Error", "Receive json \"join_room\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "join_room";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonJoinRoom(respPack.ResponseMsg);
        }

        /// <summary>
        /// 解析join room相应json字符串
        /// </summary>
        /// <param name="jsonMsg">响应json消息</param>
        private void ParseJsonJoinRoom(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeJoinRoom);
            if (dataParser != null)
            {
                var responseMsg = (JoinRoomResponseInfo) dataParser.ParseResponseString(jsonMsg);
                if (responseMsg.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"join_room\" failed!");
                    return;
                }

                // Only a successful join marks the room valid. The invite handler fills in the id,
                // name and password but leaves BValidRoom alone.
                RoomInfo.BValidRoom = true;
                BInRoom = true;
                // Member loading starts right after the join, using the RoomId saved from the
                // invite.
                GetRoomMembers(RoomInfo.RoomId);

                LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                {
                    // Reports "busy" presence to the message server. ParseJsonLeaveRoom later sets
                    // it back to "online".
                    var atdInfo = new AttendanceRequestInfo(loginInfo.UserId, "busy");
                    WSCommunication.Instance.MsgServersSend(atdInfo, OnResponse_MsgServersAttendance);
                }
            }
        }

        /// <summary>
        /// 更新状态显示
        /// </summary>
        /// <param name="responseInfo">更新状态显示</param>
        private void UpdateStateList(DebugRoomNotificationInfo responseInfo)
        {
            // Writes one line per user listed in the notification, each prefixed with the current
            // time and that user's name.
            if (responseInfo == null) return;

            foreach (var item in responseInfo.Content.Data.Users)
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                date += " [";
                date += item.UserName;
                date += "] ";

                // The topic is lower-cased first, so "Leave_Room" and "leave_room" both get the
                // leave text.
                if (responseInfo.Content.Topic.ToLower() == "leave_room")
                {
                    date += (string)System.Windows.Application.Current.FindResource("msgLeaveRemoteSession");
                }
                else if (responseInfo.Content.Topic.ToLower() == "join_room")
                {
                    date += (string)System.Windows.Application.Current.FindResource("msgJoinRemoteSession");
                }
                else
                {
                    // For any other topic the text is set to empty. That empty string is still
                    // passed on and added as an entry.
                    date = "";
                }
                UpdateStateMsgList(date);
            }
        }

        /// <summary>
        /// 更新状态消息队列
        /// </summary>
        /// <param name="data">数据</param>
        private  void UpdateStateMsgList(object data)
        {
            // Runs as the ParameterizedThreadStart target. A non-string argument is ignored.
            var writeData = data as string;
            if (writeData != null)
                _stateMsgInfoCollection.Add(writeData);
        }

        /// <summary>
        /// 更新状态消息队列
        /// </summary>
        /// <param name="msg">消息</param>
        private  void UpdateStateMsgList(string msg)
        {
            if (_action != null)
            {
                // Binds to the object overload, because only that one matches void(object). With
                // no _action set, the message is dropped.
                var task = new ParameterizedThreadStart(UpdateStateMsgList);
                _action(task, msg);
            }
        }

        /// <summary>
        ///  显示消息框信息
        /// </summary>
        /// <param name="state">state</param>
        private void ShowMessageBoxInfo(string state)
        {
            // The message-box view model is shown, filled in, held and reset again within this one
            // call.
            var msgInfo = new MessageBoxTipInfo
            {
                StateMsg = state
            };
            if (_messageBoxViewModel != null)
            {
                // The overlay is shown before its text is set, then reset before it is hidden.
                OwnerWindow.ShowTipInfo(_messageBoxViewModel);
                _messageBoxViewModel.SetInfo(msgInfo);
                // Blocks the calling thread for 1000 ms, so the box stays up about one second and
                // the caller waits for that time.
                Thread.Sleep(1000);
                _messageBoxViewModel.ResetInfo();
                OwnerWindow.HideTipInfo();
            }
        }

        /// <summary>
        /// 显示交互提示
        /// </summary>
        /// <param name="state">state</param>
        /// <param name="btnMsg">btn信息</param>
        /// <param name="click">回调</param>
        private void ShowInteractiveTipInfo(string state, string btnMsg, OnInteractiveTipBtnClick click)
        {
            // The button callback travels inside the tip info, so the tip model calls it when its
            // button is pressed.
            var tipInfo = new InteractiveTipInfo
                {
                    BtnMsg = btnMsg,
                    StateMsg = state,
                    BtnClick = click
                };
            if (_interactiveTipViewModel != null)
            {
                // Shows the one-button tip overlay in the owner window, then loads its content.
                OwnerWindow.ShowTipInfo(_interactiveTipViewModel);
                _interactiveTipViewModel.SetInfo(tipInfo);
            }
        }

        /// <summary>
        /// 隐藏交互tip
        /// </summary>
        private void HideInteractiveTipInfo()
        {
            if (_interactiveTipViewModel != null)
            {
                // The content is reset before the owner window hides the overlay.
                _interactiveTipViewModel.ResetInfo();
                OwnerWindow.HideTipInfo();
            }
        }

        /// <summary>
        /// 显示交互提示
        /// </summary>
        /// <param name="state">state</param>
        /// <param name="lbtnMsg">左边消息</param>
        /// <param name="rbtnMsg">右边消息</param>
        /// <param name="lClick">左边回调</param>
        /// <param name="rClick">右边回调</param>
        private void ShowInteractiveTipPlusInfo(string state, string lbtnMsg, string rbtnMsg, OnInteractiveTipBtnClick lClick,
            OnInteractiveTipBtnClick rClick)
        {
            // The left and right captions pair with lClick and rClick in the same order; callers
            // pass agree first and refuse second.
            var tipInfo = new InteractivePlusTipInfo
            {
                LeftBtnMsg = lbtnMsg,
                RightBtnMsg = rbtnMsg,
                StateMsg = state,
                LeftBtnClick = lClick,
                RightBtnClick = rClick
            };
            
            if (_interactiveTipPlusViewModel != null)
            {
                OwnerWindow.ShowTipInfo(_interactiveTipPlusViewModel);
                _interactiveTipPlusViewModel.SetInfo(tipInfo);
            }
        }

        /// <summary>
        /// 隐藏交互tip plus
        /// </summary>
        private void HideInteractiveTipPlusInfo()
        {
            if (_interactiveTipPlusViewModel != null)
            {
                // Resets the two-button tip's content, then asks the owner window to hide the
                // overlay.
                _interactiveTipPlusViewModel.ResetInfo();
                OwnerWindow.HideTipInfo();
            }
        }

        /// <summary>
        /// 取消協助
        /// </summary>
        private void CancelAssistance()
        {
            // Tells the other side the request is cancelled and clears AssistanceValid, so a later
            // "request" push is handled again.
            WSCommunication.Instance.ExpertAssistanceCmd("cancel");
            WSCommunication.Instance.AssistanceValid = false;
            HideInteractiveTipInfo();
        }

        /// <summary>
        ///Break協助
        /// </summary>
        private void BreakAssistance()
        {
            // Same steps as CancelAssistance but sends "break". It is the button action of the tip
            // shown while control is active.
            WSCommunication.Instance.ExpertAssistanceCmd("break");
            WSCommunication.Instance.AssistanceValid = false;
            HideInteractiveTipInfo();
        }

        /// <summary>
        /// 处理 Assistance 主动推送消息
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="args">编组件数据</param>
        private void AssistanceActivePushHandler(object source, ActPushEventArgs args)
        {
            if (args.PushMsg == null)
                return;
            Helper.TraceInfo("Debug", args.PushMsg);
            const string topic = "assistance";
            // Uses a plain substring test instead of CheckJsonValid, so any push text containing
            // "assistance" is handed to the parser.
            if (!args.PushMsg.Contains(topic))
                return;
            ParseJsonAssistanceActivePush(args.PushMsg);
        }

        /// <summary>
        /// 解析json assistance响应消息
        /// </summary>
        /// <param name="jsonMsg">响应消息</param>
        private void ParseJsonAssistanceActivePush(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAssistanceExpert);
            if (dataParser != null)
            {
                // A null parse result is ignored. Otherwise the status picks the branch: reject,
                // accept, ready and break are handled here, and every other status goes to the
                // overload below.
                var responseMsg = (AssistanceExpertDataInfo) dataParser.ParseResponseString(jsonMsg);
                if (responseMsg != null)
                {
                    // The one-button tip is hidden for every status, including the ones passed on
                    // to the overload.
                    HideInteractiveTipInfo();
                    if (responseMsg.Content.Data.Status == "reject")   //对方拒绝
                    {
                        // The selected person's name, or an empty prefix when none is stored, is
                        // put in front of the server's description.
                        string tecName = "";
                        if (WSCommunication.Instance.SelectPersonViewModel != null)
                            tecName += WSCommunication.Instance.SelectPersonViewModel.UserName;
                        ShowMessageBoxInfo(tecName + responseMsg.Content.Data.Desc);
                        return;
                    }

                    // On accept the tip changes to a scanning message, and its button becomes
                    // BreakAssistance.
                    if (responseMsg.Content.Data.Status == "accept")    // 对方接收
                    {
                        ShowInteractiveTipInfo((string)System.Windows.Application.Current.FindResource("msgScanningHardwareBox"),
                            (string)System.Windows.Application.Current.FindResource("msgDisconnect"), BreakAssistance);
                        return;
                    }

                    if (responseMsg.Content.Data.Status == "ready")    // 扫描完硬件盒
                    {
                        // Expects both LoginInfo and SelectPersonViewModel to be set. It sends
                        // both user ids, and OnResponse_AssistInolink receives the answer.
                        LoginDataInfo loginDataInfo = WSCommunication.Instance.LoginInfo;
                        var gInfo = new AssistInolinkDataInfo(loginDataInfo.UserId,
                            WSCommunication.Instance.SelectPersonViewModel.UserId);
                        WSCommunication.Instance.RoomDebugSend(gInfo, OnResponse_AssistInolink);
                        return;
                    }

                    if (responseMsg.Content.Data.Status == "break")  //遠程關閉協助
                    {
                        // A remote break clears AssistanceValid and shows the description before
                        // the remote-debug view model is told to break.
                        WSCommunication.Instance.AssistanceValid = false;
                        string tecName = "";
                        if (WSCommunication.Instance.SelectPersonViewModel != null)
                            tecName += WSCommunication.Instance.SelectPersonViewModel.UserName;
                        ShowMessageBoxInfo(tecName + responseMsg.Content.Data.Desc);
                        _remoteDebugViewModel.RemoteDebugBreak();
                        return;
                    }
                    // Statuses not matched above, such as "request" and "cancel", are handled by
                    // the overload that takes the parsed object.
                    ParseJsonAssistanceActivePush(responseMsg);
                }
            }
        }

        /// <summary>
        ///  MsgServers attendance指令响应函数
        /// </summary>
        /// <param name="bResp">标记是没有超时</param>
        /// <param name="respPack">响应包</param>
        private void OnResponse_MsgServersAttendance(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                // On a presence timeout only a log entry is written.
                Helper.TraceInfo("Error", "Receive json \"MsgServers present\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "present";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonRegist_MsgServersAttendance(respPack.ResponseMsg);
        }

        /// <summary>
        /// ParseJsonRegist_MsgServersAttendance
        /// </summary>
        /// <param name="jsonMsg">响应消息</param>
        private void ParseJsonRegist_MsgServersAttendance(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAttendance);
            if (dataParser != null)
            {
                var responseMsg = (AttendanceResponseInfo) dataParser.ParseResponseString(jsonMsg);
                if (responseMsg != null)
                {
                    // The presence response changes no state; it only records success or failure
                    // in the log.
                    if (responseMsg.Content.IsErrorResponse())
                    {
                        Helper.TraceInfo("Error", "Parser json \"MsgServers present\" failed!");
                        return;
                    }
                    Helper.TraceInfo("Debug","Parser json \"MsgServers present\" success!");
                }
            }
        }

        /// <summary>
        /// 發起協助相應函數
        /// </summary>
        /// <param name="bResp">是否有响应包</param>
        /// <param name="respPack">响应包</param>
        private void OnResponse_AssistInolink(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                // On timeout AssistanceValid stays as it was and the tip is left unchanged.
                Helper.TraceInfo("Error", "Receive json \"RoomDebug assistance_inolink_info\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "message";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonRegist_AssistInolink(respPack.ResponseMsg);
        }

        /// <summary>
        /// Regist 专家响应解析函数
        /// </summary>
        /// <param name="jsonMsg">json串</param>
        private void ParseJsonRegist_AssistInolink(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAssistInolink);
            if (dataParser != null)
            {
                var responseMsg = (AssistInolinkResponseInfo) dataParser.ParseResponseString(jsonMsg);
                // Any nonzero Code counts as failure, and the link address is left unchanged.
                if (responseMsg.Content.Code != 0)
                {
                    Helper.TraceInfo("Error", "Parser json \"RoomDebug assistance_inolink_info\" failed!");
                    return;
                }
                // The returned Ip becomes the destination address of the link info, and assistance
                // is marked valid before the "under control" tip appears.
                WSCommunication.Instance.EvbevioLinkInfo.DestAddress = responseMsg.Content.Data.Ip;
                WSCommunication.Instance.AssistanceValid = true;
                ShowInteractiveTipInfo((string)System.Windows.Application.Current.FindResource("msgUnderControl"),
                    (string)System.Windows.Application.Current.FindResource("msgDisconnect"), BreakAssistance);
            }
        }

        /// <summary>
        /// 拒绝升迁
        /// </summary>
        private void RejectToControl()
        {
            // Sends "reject" only when a person is selected and a login exists. The login value
            // itself is not sent.
            if (WSCommunication.Instance.SelectPersonViewModel != null)
            {
                LoginDataInfo loginDataInfo = WSCommunication.Instance.LoginInfo;
                if (loginDataInfo != null)
                    WSCommunication.Instance.ExpertAssistanceCmd("reject");
            }
        }

        /// <summary>
        /// 接受升迁
        /// </summary>
        private void AcceptToControl()
        {
            if (WSCommunication.Instance.SelectPersonViewModel != null)
            {
                LoginDataInfo loginDataInfo = WSCommunication.Instance.LoginInfo;
                if (loginDataInfo != null)
                {
                    // Sends "accept", waits 50 ms on the calling thread, then sends "ready"
                    // through ReadyToControl, so the two commands go out in that order with a
                    // short gap.
                    WSCommunication.Instance.ExpertAssistanceCmd("accept");
                    Thread.Sleep(50);
                    ReadyToControl();
                }
            }
        }

        /// <summary>
        /// 准备升迁
        /// </summary>
        private void ReadyToControl()
        {
            // AssistanceValid is set before "ready" is sent, so any "request" push that arrives
            // afterwards is ignored by the overload below.
            WSCommunication.Instance.AssistanceValid = true;
            WSCommunication.Instance.ExpertAssistanceCmd("ready");
            ShowInteractiveTipInfo((string)System.Windows.Application.Current.FindResource("msgUnderControl"),
                (string)System.Windows.Application.Current.FindResource("msgDisconnect"), BreakAssistance);
        }

        /// <summary>
        ///  解析json assistance响应消息
        /// </summary>
        /// <param name="responseInfo">响应消息</param>
        private void ParseJsonAssistanceActivePush(AssistanceExpertDataInfo responseInfo)
        {
            // The two-button tip is hidden first, whatever the status is.
            HideInteractiveTipPlusInfo();
            if (responseInfo.Content.Data.Status == "request")    //專家不管有沒有回覆專家都會請求
            {
                // While an assistance session is valid, new requests get no prompt and the
                // selected person is not replaced.
                if (WSCommunication.Instance.AssistanceValid) return;
                //保存技术员信息
                var tecInfo = new PersonViewModel(this)
                {
                    UserId = responseInfo.From,
                    UserName = responseInfo.Content.Data.Name
                };
                // The requester is stored as the selected person. Accept, reject, ready and the
                // message texts later read its name and id from there.
                WSCommunication.Instance.SelectPersonViewModel = tecInfo;
                // The prompt text is the sender id followed by the description. Agree maps to
                // AcceptToControl and refuse to RejectToControl.
                ShowInteractiveTipPlusInfo(responseInfo.From + responseInfo.Content.Data.Desc,
                    (string) System.Windows.Application.Current.FindResource("buttonAgree"),
                    (string) System.Windows.Application.Current.FindResource("buttonRefused"), AcceptToControl,
                    RejectToControl);
                return;
            }

            if (responseInfo.Content.Data.Status == "cancel")  //專家取消
            {
                string tecName = "";
                if (WSCommunication.Instance.SelectPersonViewModel != null)
                    tecName += WSCommunication.Instance.SelectPersonViewModel.UserName;
                // On cancel only a message is shown; AssistanceValid is not changed here.
                ShowMessageBoxInfo(tecName + responseInfo.Content.Data.Desc);
            }
        }

        /// <summary>
        ///  Invite专家主动推送函数
        /// </summary>
        /// <param name="source">主动推送类</param>
        /// <param name="args">数据</param>
        private void InviteExpertActivePushHandler(object source, ActPushEventArgs args)
        {
            if (args.PushMsg == null)
                return;
            Helper.TraceInfo("Debug", args.PushMsg);
            const string topic = "message";
            // Pushes without "message" anywhere in their text are ignored.
            if (!args.PushMsg.Contains(topic))
                return;

            // An invite acknowledgement is a reply to an invite; any other "message" push is
            // parsed as a new invite request.
            if (args.PushMsg.Contains("remote_debug_invite_ack"))
            {
                ParseJsonInviteExpertReponseActivePush(args.PushMsg);
                return;
            }

            ParseJsonInviteExpertRequestActivePush(args.PushMsg);
        }

        /// <summary>
        /// invite expert 操作请求
        /// </summary>
        /// <param name="jsonMsg">json字符</param>
        private void ParseJsonInviteExpertRequestActivePush(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeInviteExpertRequest);
            if (dataParser != null)
            {
                var responseMsg = (InviteExpertRequestInfo)dataParser.ParseResponseString(jsonMsg);
                if (responseMsg != null)
                {
                    // While already in a room, an invite is rejected at once and no prompt is
                    // shown.
                    if (BInRoom)
                    {
                        LoginDataInfo loginDataInfo = WSCommunication.Instance.LoginInfo;
                        if (loginDataInfo != null)
                            Helper.InviteExpertReponseCmd(loginDataInfo.UserId, responseMsg.From, "reject");
                        return;
                    }
                    // The room id, name and password are stored before the user answers. They stay
                    // stored after a rejection, and JoinRoom uses them on accept.
                    RoomInfo.RoomId = responseMsg.Content.Data.Room.RoomId;
                    RoomInfo.RoomName = responseMsg.Content.Data.Room.RoomName;
                    RoomInfo.RoomPwd = responseMsg.Content.Data.Room.RoomPwd;
                    var expertTmp = new ExpertViewModel
                        {
                            Uid = responseMsg.From,
                            UserName = responseMsg.Content.Data.Name
                        };
                    // Accept and reject read the inviter's Uid from SelectExpertViewModel; the
                    // response message uses its UserName.
                    WSCommunication.Instance.SelectExpertViewModel = expertTmp;
                    ShowInteractiveTipPlusInfo(responseMsg.From + " " + (string)System.Windows.Application.Current.FindResource("InviteYouToRemotelyAssist"),
                        (string)System.Windows.Application.Current.FindResource("buttonAgree"),
                        (string)System.Windows.Application.Current.FindResource("buttonRefused"),
                        AcceptInviteExpert,
                        RejectInviteExpert);
                }
            }
        }

        /// <summary>
        /// AcceptInviteExpert
        /// </summary>
        private void AcceptInviteExpert()
        {
            // Acceptance order: send "accept" to the inviter, connect and register the room-debug
            // socket, attach the push handlers, then join with the stored room id and password.
            if (WSCommunication.Instance != null && WSCommunication.Instance.SelectExpertViewModel != null)
            {
                var loginInfo = WSCommunication.Instance.LoginInfo;
                if (loginInfo != null)
                    Helper.InviteExpertReponseCmd(loginInfo.UserId, WSCommunication.Instance.SelectExpertViewModel.Uid, "accept");
                RoomDebugConnect();
                // A C# event keeps one entry per +=. Every AddDelegateMethod not matched by a
                // RemoveDelegateMethod adds another call of each handler per push.
                AddDelegateMethod();
                JoinRoom(RoomInfo.RoomId, RoomInfo.RoomPwd);
            }
        }

        /// <summary>
        /// RoomDebugConnect
        /// </summary>
        private void RoomDebugConnect()
        {
            // Registration is attempted right after connecting. Register_RoomDebug sends only if
            // the connection already reports connected.
            WSCommunication.Instance.RoomDebugConnect();
            LoginDataInfo loginInfo = WSCommunication.Instance.LoginInfo;
            if (loginInfo != null)
                Register_RoomDebug(loginInfo.UserId, loginInfo.SID);
        }

        /// <summary>
        /// reject Invite expert
        /// </summary>
        private void RejectInviteExpert()
        {
            // Sends "reject" to the stored inviter, and only when both an inviter and a login
            // exist.
            if (WSCommunication.Instance.SelectExpertViewModel != null)
            {
                LoginDataInfo loginDataInfo = WSCommunication.Instance.LoginInfo;
                if (loginDataInfo != null)
                    Helper.InviteExpertReponseCmd(loginDataInfo.UserId, WSCommunication.Instance.SelectExpertViewModel.Uid, "reject");
            }
        }

        /// <summary>
        /// invite expert 操作响应
        /// </summary>
        /// <param name="jsonMsg">josn字符</param>
        private void ParseJsonInviteExpertReponseActivePush(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeInviteExpertResponse);
            if (dataParser != null)
            {
                var responseMsg = (InviteExpertResponseInfo)dataParser.ParseResponseString(jsonMsg);
                if (responseMsg != null)
                {
                    // Both tips are hidden for any acknowledgement. Only a "reject" or "cancel"
                    // status, in any letter case, also shows a message.
                    HideInteractiveTipInfo();
                    HideInteractiveTipPlusInfo();
                    // just do reject/cancel operation
                    if (responseMsg.Content.Data.Status.ToLower() == "reject" || responseMsg.Content.Data.Status.ToLower() == "cancel")
                    {
                        string tecName = "";
                        if (WSCommunication.Instance.SelectExpertViewModel != null)
                            tecName += WSCommunication.Instance.SelectExpertViewModel.UserName;
                        ShowMessageBoxInfo(tecName + responseMsg.Content.Data.Desc);
                    }
                }
            }
        }

        /// <summary>
        /// 处理 notification 主动推送消息
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="args">编组件数据</param>
        private void NotificationActivePushHandler(object source, ActPushEventArgs args)
        {
            if (args.PushMsg == null)
                return;
            Helper.TraceInfo("Debug", args.PushMsg);
            const string topic = "notification";
            // Unlike the assistance handler, this one requires CheckJsonValid to accept the push
            // for the "notification" topic.
            if (!Helper.CheckJsonValid(args.PushMsg, topic)) return;
            ParseJsonNotificationActivePush(args.PushMsg);
        }

        /// <summary>
        /// 解析notifacation响应消息
        /// </summary>
        /// <param name="jsonMsg">响应消息</param>
        private void ParseJsonNotificationActivePush(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeDebugRoomNotification);
            if (dataParser != null)
            {
                var responseMsg = (DebugRoomNotificationInfo)dataParser.ParseResponseString(jsonMsg);
                if (responseMsg != null)
                {
                    // Status lines are written for every notification before the topic check
                    // below.
                    UpdateStateList(responseMsg);
                    // Another member's leave_room notification makes this client leave too,
                    // through a normal leave with a response callback.
                    if (responseMsg.Content.Topic.ToLower() == "leave_room")
                    {
                        LeaveRoom();
                        return;
                    }
                }
            }
        }

        /// <summary>
        ///  Register专家信息
        /// </summary>
        /// <param name="userId">User标识</param>
        /// <param name="sid">sid</param>
		private void Register_RoomDebug(string userId, string sid)
        {
            // Only RoomDebugSend sits inside the try; an exception from it is written to the
            // console and the registration is not retried.
            if (WSCommunication.Instance == null) return;
            try
            {
                if (WSCommunication.Instance.RoomDebugConnectState)
                {
                    var regInfo = new RegisterRequestInfo(userId, sid);
                    WSCommunication.Instance.RoomDebugSend(regInfo, OnResponse_RoomDebugRegist);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// RoomDebug Regist响应函数
        /// </summary>
        /// <param name="bResp">标记是没有超时</param>
        /// <param name="respPack">响应包</param>
        private void OnResponse_RoomDebugRegist(bool bResp, ReponsePackage respPack)
        {
            if (!bResp)
            {
                // A registration timeout is only logged.
                Helper.TraceInfo("Error", "Receive json \"RoomDebug regist\" time out");
                return;
            }
            Helper.TraceInfo("Debug", respPack.ResponseMsg);
            const string topic = "regist";
            if (!Helper.CheckJsonValid(respPack.ResponseMsg, topic)) return;
            ParseJsonRegist_RoomDebugRegist(respPack.ResponseMsg);
        }

        /// <summary>
        /// Regist 专家响应解析函数
        /// </summary>
        /// <param name="jsonMsg">json串</param>
        private void ParseJsonRegist_RoomDebugRegist(string jsonMsg)
        {
            IDataParser dataParser = DataParserFactory.CreateDataParser(DataParserType.DataParserTypeRegist);
            if (dataParser != null)
            {
                var responseMsg = (RegisterResponseInfo) dataParser.ParseResponseString(jsonMsg);
                // The result is only logged on error; a successful registration changes no state.
                if (responseMsg.Content.IsErrorResponse())
                {
                    Helper.TraceInfo("Error", "Parser json \"RoomDebug regist\" failed!");
                }
            }
        }

        /// <summary>
        /// 添加代理方法
        /// </summary>
        private void AddDelegateMethod()
        {
            // Subscribes the notification and assistance handlers on the room-debug socket's push
            // manager.
            if (WSCommunication.Instance != null)
            {
                WSCommunication.Instance.RoomDebugWebSocket.ActivePushMsgMgr.NotificationHandler += NotificationActivePushHandler;
                WSCommunication.Instance.RoomDebugWebSocket.ActivePushMsgMgr.AssistanceHandler += AssistanceActivePushHandler;
            }
        }

        /// <summary>
        /// 移除代理方法
        /// </summary>
        private void RemoveDelegateMethod()
        {
            // Uses -= with the same method groups, which removes one matching subscription for
            // each handler per call.
            if (WSCommunication.Instance != null)
            {
                WSCommunication.Instance.RoomDebugWebSocket.ActivePushMsgMgr.NotificationHandler -= NotificationActivePushHandler;
                WSCommunication.Instance.RoomDebugWebSocket.ActivePushMsgMgr.AssistanceHandler -= AssistanceActivePushHandler;
            }
        }
    }
}
