/*
 * Tests a WebSocket client against a local server started on a free loopback port, checking
 * replies, timeouts and server pushes. Each test opens clients with Connect and sends serialized
 * requests through Send. Send registers a PackageGroup whose OnResponse callback stores the
 * outcome and signals an event. Pushed messages reach handlers on ActivePushMsgMgr and are awaited
 * with WaitPush. The last test checks that DataParserFactory hands out the right parser result
 * type for every DataParserType and that sample JSON fills the fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarreRia.Core.Communication;
using GarreRia.Core.Communication.Data;
using GarreRia.Core.Communication.DataParser;
using GarreRia.Core.Model;
using GarreRia.Core.Packages;
using GarreRia.Core.Utility;
using RemoteServers;
using Xunit;

namespace Tests.GarreRiaCore
{
    /// <summary>
    /// 008's WebSocketClient with PackageManage and ActivePushMsgManager against the stand-in's
    /// /herald and /drs on loopback. Requests are sent as WSCommunication.MsgServersSend and
    /// RoomDebugSend send them; WSCommunication itself, the tasks and the windows need WPF and
    /// are followed through the code.
    /// </summary>
    public class RemoteDebugTests : IDisposable
    {
        private readonly int _port;
        private readonly Server _server;
        /// <summary>
        /// Every client opened by Connect is recorded here so Dispose can close it even when an
        /// assertion fails partway through a test.
        /// </summary>
        private readonly List<WebSocketClient> _clients = new List<WebSocketClient>();

        public RemoteDebugTests()
        {
            // Binding to port 0 lets the operating system pick a free port. The listener is
            // stopped at once so the server can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = new Server(_port, null, null);
            _server.Start();
        }

        public void Dispose()
        {
            // Clients are disposed before the server stops, so each connection is closed from the
            // client side first.
            _clients.ForEach(client => client.Dispose());
            _server.Stop();
        }

        private WebSocketClient Connect(string path)
        {
            var client = new WebSocketClient("ws://127.0.0.1:" + _port + path);
            _clients.Add(client);
            client.Connect();
            // A connection that is refused fails the test here, so every client Connect returns
            // reads ConnectState true right after connecting.
            Assert.True(client.ConnectState);
            return client;
        }

        /// <summary>Sends as WSCommunication does with a response callback; waits for the callback.</summary>
        private static Func<int, Tuple<bool, ReponsePackage>> Send(WebSocketClient client, WSBasicInfo request)
        {
            // The callback thread writes result before calling done.Set, so a waiter that sees the
            // event set also sees the tuple.
            Tuple<bool, ReponsePackage> result = null;
            var done = new ManualResetEventSlim();
            var packageGroup = new PackageGroup();
            packageGroup.RequestPack.Pack = request;
            packageGroup.OnResponse += (bResp, respPack) =>
            {
                result = Tuple.Create(bResp, respPack);
                done.Set();
            };
            packageGroup.TimeOut.StartTime();
            // The group is registered before the request goes out, so a reply that arrives
            // immediately still finds a pending group to match.
            client.AddPacketGroup(packageGroup);
            client.Send(Helper.SerializeToJsonString(request));
            // The returned function waits at most waitMs. It gives null if the callback has not
            // fired by then, so several requests can be sent before any wait starts.
            return waitMs => done.Wait(waitMs) ? result : null;
        }

        private static string WaitPush(ManualResetEventSlim done, Func<string> msg)
        {
            // The five-second wait fails the test if no push arrives. msg is read only after the
            // event is set, so the handler's value is visible.
            Assert.True(done.Wait(5000), "no push");
            return msg();
        }

        [Fact]
        public void Replies_AreMatchedToTheirRequestsById()
        {
            var client = Connect("/herald");
            // A message to an absent peer is answered by nobody and stays pending ahead of the others.
            Send(client, new AssistInolinkDataInfo("u1", "absent"));
            var regist = new RegisterRequestInfo("u1", "sid1");
            var present = new AttendanceRequestInfo("u1", "online");

            // Both requests are sent before either is awaited. Each callback keeps its own result,
            // so the order the replies arrive in does not matter to the waits below.
            var registReply = Send(client, regist);
            var presentReply = Send(client, present);

            var registResult = registReply(5000);
            var presentResult = presentReply(5000);
            Assert.True(registResult.Item1);
            Assert.True(Helper.CheckJsonValid(registResult.Item2.ResponseMsg, "regist"));
            var registInfo = (RegisterResponseInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeRegist)
                .ParseResponseString(registResult.Item2.ResponseMsg);
            // The reply echoes the request's Id, which is how this test shows the reply reached
            // the right request.
            Assert.Equal(regist.Id, registInfo.Id);
            Assert.False(registInfo.Content.IsErrorResponse());
            Assert.True(presentResult.Item1);
            Assert.True(Helper.CheckJsonValid(presentResult.Item2.ResponseMsg, "present"));
        }

        [Fact]
        public void Request_WithNoReply_TimesOut()
        {
            var client = Connect("/drs");
            // The registration is awaited before the stopwatch starts, so the elapsed time covers
            // only the unanswered request.
            Assert.True(Send(client, new RegisterRequestInfo("expert1", "sid1"))(5000).Item1);
            var watch = Stopwatch.StartNew();

            // A message to a peer that is not there is relayed to nobody, so nothing answers it.
            var result = Send(client, new AssistInolinkDataInfo("expert1", "absent"))(20000);

            // A non-null result means the callback fired within 20 seconds. A reply that never
            // came is reported as false with a null package.
            Assert.NotNull(result);
            Assert.False(result.Item1);
            Assert.Null(result.Item2);
            // The callback fired no sooner than 9 seconds after the send, so the false came from
            // the request's timer and not from a quick reply.
            Assert.True(watch.ElapsedMilliseconds >= 9000);
        }

        [Fact]
        public void SecondLogin_KickPushGoesToTheKickHandler()
        {
            var first = Connect("/herald");
            string kick = null;
            var kicked = new ManualResetEventSlim();
            first.ActivePushMsgMgr.KickHandler += (s, e) => { kick = e.PushMsg; kicked.Set(); };
            Assert.True(Send(first, new RegisterRequestInfo("u1", "sid1"))(5000).Item1);

            var second = Connect("/herald");
            // The same user registers again on a second connection with a different session id,
            // and the kick push is expected on the first connection.
            Assert.True(Send(second, new RegisterRequestInfo("u1", "sid2"))(5000).Item1);

            var msg = WaitPush(kicked, () => kick);
            Assert.True(Helper.CheckJsonValid(msg, "kick"));
            var info = (KickOurselfDataInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeKickOurself)
                .ParseResponseString(msg);
            // The kick names the user id that logged in twice as the first entry of its To list.
            Assert.Equal("u1", info.To[0]);
        }

        [Fact]
        public void Command_IsRelayedToThePeersCommandHandler()
        {
            var expert = Connect("/drs");
            var technician = Connect("/drs");
            string command = null;
            var received = new ManualResetEventSlim();
            // The handler sits on the receiving side only, so a set event proves the server
            // relayed the expert's message to tech1's connection.
            technician.ActivePushMsgMgr.CommandHandler += (s, e) => { command = e.PushMsg; received.Set(); };
            Assert.True(Send(expert, new RegisterRequestInfo("expert1", "sid1"))(5000).Item1);
            Assert.True(Send(technician, new RegisterRequestInfo("tech1", "sid2"))(5000).Item1);

            // As RoomHandleTask.DebugRoom_SendCmd builds it: data, destination, network.
            expert.Send(Helper.SerializeToJsonString(new InteractiveCommandDataInfo("expert1", "tech1", "0106", "3", "1", "")));

            var msg = WaitPush(received, () => command);
            var info = (InteractiveCommandDataInfo)DataParserFactory
                .CreateDataParser(DataParserType.DataParserTypeInteractiveCommand).ParseResponseString(msg);
            // The constructor's third, fourth and fifth arguments come back as Cmd, Dst and
            // Network: "0106" maps to Cmd, "3" to Dst, and "1" to Network.
            Assert.Equal("1", info.Content.Data.Network);
            Assert.Equal("3", info.Content.Data.Dst);
            Assert.Equal("0106", info.Content.Data.Cmd);
        }

        [Fact]
        public void Factory_HandsOutTheParserOfEachType()
        {
            var expected = new Dictionary<DataParserType, Type>
            {
                { DataParserType.DataParserTypeLogin, typeof(LogResponseInfo) },
                { DataParserType.DataParserTypeRegist, typeof(RegisterResponseInfo) },
                { DataParserType.DataParserTypeAttendance, typeof(AttendanceResponseInfo) },
                { DataParserType.DataParserTypePersonState, typeof(PersonStateResponseInfo) },
                { DataParserType.DataParserTypeProductLines, typeof(ProductLinesInfo) },
                { DataParserType.DataParserTypeGetProductExpert, typeof(GetProductExpertInfo) },
                { DataParserType.DataParserTypeInviteExpertRequest, typeof(InviteExpertRequestInfo) },
                { DataParserType.DataParserTypeInviteExpertResponse, typeof(InviteExpertResponseInfo) },
                { DataParserType.DataParserTypeJoinRoom, typeof(JoinRoomResponseInfo) },
                { DataParserType.DataParserTypeLeaveRoom, typeof(LeaveRoomResponseInfo) },
                { DataParserType.DataParserTypeRoomMembers, typeof(RoomMembersResponseInfo) },
                { DataParserType.DataParserTypeAssistanceExpert, typeof(AssistanceExpertDataInfo) },
                { DataParserType.DataParserTypeAssistInolink, typeof(AssistInolinkResponseInfo) },
                { DataParserType.DataParserTypeDebugRoomNotification, typeof(DebugRoomNotificationInfo) },
                { DataParserType.DataParserTypeInteractiveCommand, typeof(InteractiveCommandDataInfo) },
                { DataParserType.DataParserTypeKickOurself, typeof(KickOurselfDataInfo) },
            };
            // expected[type] throws for any enum value missing from the map, so a new
            // DataParserType fails this test until the map lists it.
            foreach (DataParserType type in Enum.GetValues(typeof(DataParserType)))
            {
                Assert.IsType(expected[type], DataParserFactory.CreateDataParser(type).ParseResponseString("{}"));
            }

            // This is a round trip through serialization. From is filled from the LoginDataInfo's
            // UserId, and the status lands in Content.Data.Status.
            var assistance = (AssistanceExpertDataInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAssistanceExpert)
                .ParseResponseString(Helper.SerializeToJsonString(new AssistanceExpertDataInfo(new LoginDataInfo { UserId = "tech1" }, "expert1", "ready")));
            Assert.Equal("tech1", assistance.From);
            Assert.Equal("ready", assistance.Content.Data.Status);

            var inolink = (AssistInolinkResponseInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeAssistInolink)
                .ParseResponseString("{\"type\":\"message\",\"content\":{\"code\":0,\"msg\":\"ok\",\"data\":{\"ip\":\"box-7\"}}}");
            Assert.Equal(0, inolink.Content.Code);
            Assert.Equal("box-7", inolink.Content.Data.Ip);

            // Snake-case keys such as user_id map to the UserId property, and the JSON true maps
            // to Creator.
            var notification = (DebugRoomNotificationInfo)DataParserFactory.CreateDataParser(DataParserType.DataParserTypeDebugRoomNotification)
                .ParseResponseString("{\"type\":\"notification\",\"content\":{\"topic\":\"join_room\",\"data\":{\"users\":[{\"user_name\":\"Li\",\"user_id\":\"tech1\",\"creator\":true}]}}}");
            Assert.Equal("join_room", notification.Content.Topic);
            Assert.Equal("tech1", notification.Content.Data.Users[0].UserId);
            Assert.True(notification.Content.Data.Users[0].Creator);
        }
    }
}
