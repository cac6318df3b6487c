/*
 * Wraps a websocket-sharp connection and fans its traffic out. Each received text is queued for
 * the response manager and also raised raw through OnMessageEvent. The response manager either
 * matches the text as a reply in the package manager or routes it as a push. Opening the socket
 * starts a 10 second heartbeat that pings for LoginInfo's user while connected; closing or
 * disposing the client stops it. Connect, Send, Dispose and each socket handler catch exceptions
 * and only write them to the console, so callers see failures through OnErrorEvent or
 * ConnectState.
 */
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Model;
using GarreRia.Core.Packages;
using GarreRia.Core.Utility;
using System;
using System.Timers;
using WebSocketSharp;

namespace GarreRia.Core.Communication
{
    class WebSocketClient : IDisposable
    {
        public event OnErrorEventHandler OnErrorEvent;
        public event OnMessageEventHandler OnMessageEvent;

        /// <summary>
        /// Dispose sets this to null, after which Connect and Send do nothing.
        /// </summary>
        private WebSocket _webSocket;
        /// <summary>
        /// True from OnOpen until OnClose or Dispose; heartbeat sends are skipped while it is
        /// false.
        /// </summary>
        private bool _connectState;
        private readonly PackageManage _packetManager;
        private readonly ActivePushMsgManager _activePushMsgMgr;
        private readonly ResponseMsgManager _responseMsgManager;
        private Timer _heartTimer;

        public bool ConnectState
        {
            get => _connectState;
        }

        public PackageManage PacketManager
        {
            get => _packetManager;
        }

        /// <summary>
        /// Write-only from outside. The heartbeat reads it and sends nothing while it is null.
        /// </summary>
        public LoginDataInfo LoginInfo
        {
            private get;
            set;
        }

        public ActivePushMsgManager ActivePushMsgMgr
        {
            get => _activePushMsgMgr;
        }

        public WebSocketClient(string webSocketUrl)
        {
            _packetManager = new PackageManage();
            // The response manager starts its worker thread here, before the socket exists, and
            // keeps a back-reference to this client.
            _responseMsgManager = new ResponseMsgManager(this);
            _activePushMsgMgr = new ActivePushMsgManager();

            var webSocket = new WebSocket(webSocketUrl);
            _webSocket = webSocket;
            if (_webSocket != null)
            {
                _webSocket.OnClose += OnClose;
                _webSocket.OnOpen += OnOpen;
                _webSocket.OnMessage += OnMessage;
                _webSocket.OnError += OnError;
            }
        }

        /// <summary>
        /// Stops both worker threads and the heartbeat. It detaches the handlers before closing, so
        /// the close does not run OnClose, and then drops the socket.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_responseMsgManager != null)
                {
                    _responseMsgManager.StopPackageThread();
                }

                if (_packetManager != null)
                {
                    _packetManager.StopPackageThread();
                }

                _connectState = false;
                StopHeartTimer();

                if (_webSocket != null)
                {
                    _webSocket.OnClose -= OnClose;
                    _webSocket.OnOpen -= OnOpen;
                    _webSocket.OnMessage -= OnMessage;
                    _webSocket.OnError -= OnError;
                    _webSocket.Close();
                    _webSocket = null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void Connect()
        {
            try
            {
                if (_webSocket != null)
                {
                    // websocket-sharp's Connect is synchronous; on success OnOpen runs and starts
                    // the heartbeat.
                    _webSocket.Connect();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void Send(string data)
        {
            try
            {
                if (_webSocket != null)
                {
                    // Errors are only logged, so the caller cannot tell whether the data went out.
                    _webSocket.Send(data);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void AddPacketGroup(PackageGroup packetGroup)
        {
            if (PacketManager != null)
            {
                PacketManager.PackageCmdList.Add(packetGroup);
            }
        }

        /// <summary>
        /// Called from the response manager's thread for messages the package manager did not
        /// claim, so push events are raised on that background thread.
        /// </summary>
        public void ActivePushHandler(string msg)
        {
            if (_activePushMsgMgr != null)
            {
                _activePushMsgMgr.ActivePushHandler(msg);
            }
        }

        private void OnOpen(object sender, EventArgs e)
        {
            try
            {
                _connectState = true;
                InitHeartTimer();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The generic constraint lets this method bind to the library's message event; e is
        /// already a MessageEventArgs, so the cast only names it.
        /// </summary>
        private void OnMessage<TEventArgs>(object sender, TEventArgs e) where TEventArgs : MessageEventArgs
        {
            try
            {
                var realEventArgs = (MessageEventArgs)e;
                var msg = realEventArgs.Data;

                // The text is queued before OnMessageEvent is raised. Subscribers run on the
                // socket event's thread, while reply and push parsing happens on the worker
                // thread.
                _responseMsgManager.AddMsg(msg);

                if (OnMessageEvent != null)
                {
                    OnMessageEvent(msg);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void OnError<TEventArgs>(object sender, TEventArgs e) where TEventArgs : ErrorEventArgs
        {
            try
            {
                if (OnErrorEvent != null)
                {
                    // Only the error text is forwarded; the rest of the event args is dropped.
                    OnErrorEvent(e.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void OnClose<TEventArgs>(object sender, TEventArgs e) where TEventArgs : CloseEventArgs
        {
            try
            {
                _connectState = false;
                StopHeartTimer();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void InitHeartTimer()
        {
            // Stopping first prevents a second timer from running when OnOpen fires again after a
            // reconnect.
            StopHeartTimer();
            _heartTimer = new Timer();
            if (_heartTimer != null)
            {
                _heartTimer.Elapsed += new ElapsedEventHandler(OnHeartTimerElapsed);
                // AutoReset keeps its default of true, so the 10 000 ms interval repeats until the
                // timer is stopped.
                _heartTimer.Interval = 10 * 1000; //每隔10s发送一次心跳包
                _heartTimer.Enabled = true;
            }
        }

        private void StopHeartTimer()
        {
            if (_heartTimer == null)
            {
                return;
            }
            // Disabling before Dispose prevents further ticks, but a tick already running on a
            // pool thread can still finish.
            _heartTimer.Enabled = false;
            _heartTimer.Dispose();
            _heartTimer = null;
        }

        private void OnHeartTimerElapsed(object source, ElapsedEventArgs e)
        {
            if (LoginInfo != null)
            {
                SendHeart(LoginInfo.UserId);
            }
        }

        private void SendHeart(string userId)
        {
            try
            {
                // A tick after the socket closes is skipped; each ping sent carries a new id and
                // timestamp.
                if (ConnectState)
                {
                    var heartReqInfo = new WSHeartRequestInfo(userId);
                    var jsonStr = Helper.SerializeToJsonString(heartReqInfo);
                    Send(jsonStr);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
