// Stand-in for the login service, the product-line/expert lists and the /herald and /drs
// WebSocket servers of the remote-debug plug-in (see Program.cs), and for the technician's
// program at the drive, which invites 008's user (the remote expert) into a debug room (Invite).
// Each WebSocket request is answered with its own id and type and content code "0", msg "ok";
// "message" frames are relayed to the registered users in their "to"; a second "regist" of a user
// on /herald pushes {"type":"kick","to":[uid]} to that user's older connection, as 008's kick
// handler on that socket expects when the same account logs in elsewhere (its
// msgHaveSameAccountLogin). Joining and leaving a room pushes a "notification" to its other
// members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace RemoteServers
{
    public class Server
    {
        /// <summary>
        /// The address of the hardware box the technician's program drives; the box is played
        /// here, so it is this machine.
        /// </summary>
        private const string BoxAddress = "127.0.0.1";

        private readonly HttpServer _http;
        private readonly JArray _lines;
        private readonly JArray _experts;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Endpoint> _users = new Dictionary<string, Endpoint>();
        private readonly Dictionary<string, string> _presence = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _platform = new Dictionary<string, string>();
        private readonly Dictionary<string, List<JObject>> _rooms = new Dictionary<string, List<JObject>>();
        private readonly Dictionary<string, string> _technicians = new Dictionary<string, string>();

        public Server(int port, JArray lines, JArray experts)
        {
            _lines = lines ?? new JArray();
            _experts = experts ?? new JArray();
            _http = new HttpServer(IPAddress.Loopback, port, false);
            _http.OnPost += OnPost;
            _http.OnGet += OnGet;
            _http.AddWebSocketService("/herald", () => new Endpoint(this, "/herald"));
            _http.AddWebSocketService("/drs", () => new Endpoint(this, "/drs"));
        }

        public void Start()
        {
            _http.Start();
        }

        public void Stop()
        {
            _http.Stop();
        }

        /// <summary>
        /// Plays technician <paramref name="technician"/>: creates a debug room (id, name,
        /// password), joins it, and sends <paramref name="expert"/> on /herald a
        /// remote_debug_invite message shaped as 008's InviteExpertRequestInfo. False when the
        /// expert is not registered on /herald.
        /// </summary>
        public bool Invite(string technician, string expert)
        {
            lock (_lock)
            {
                if (!_users.TryGetValue("/herald " + expert, out var target))
                {
                    return false;
                }

                var roomId = Guid.NewGuid().ToString("N");
                _technicians[technician] = roomId;
                _presence[technician] = "busy";
                Join(roomId, technician, "onSitePersonnel");
                var room = new JObject
                {
                    ["room_id"] = roomId,
                    ["room_name"] = technician + " debug room",
                    ["room_pwd"] = new Random().Next(100000, 1000000).ToString()
                };
                var none = new JObject { ["room_id"] = "", ["room_name"] = "", ["room_pwd"] = "" };
                var data = new JObject { ["name"] = technician, ["room"] = room, ["webrtc_room"] = none };
                var invite = Frame("message", Guid.NewGuid().ToString(), expert,
                    new JObject { ["topic"] = "remote_debug_invite", ["data"] = data });
                invite["from"] = technician;
                target.SendText(invite.ToString(Formatting.None));
                return true;
            }
        }

        private void OnPost(object sender, HttpRequestEventArgs e)
        {
            if (!e.Request.Url.AbsolutePath.EndsWith("/auth/uweb/login"))
            {
                Reply(e, 404, null);
                return;
            }

            string body;
            using (var reader = new StreamReader(e.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var user = (string)JObject.Parse(body)["userName"];
            var data = new JObject
            {
                ["sid"] = Guid.NewGuid().ToString("N"),
                ["userId"] = user,
                ["userName"] = user,
                ["name"] = user,
                ["mobile"] = "",
                ["platform"] = "pc",
                ["app_version"] = ""
            };
            Reply(e, 200, new JObject { ["errCode"] = "0", ["errMsg"] = "ok", ["data"] = data });
        }

        private void OnGet(object sender, HttpRequestEventArgs e)
        {
            var path = e.Request.Url.AbsolutePath;
            IEnumerable<JToken> rows;
            if (path.EndsWith("/product-line/list"))
            {
                rows = _lines.Children();
            }
            else if (path.EndsWith("/expert/list"))
            {
                // Filtered by the query's productLineCode and uid, when given.
                var query = e.Request.QueryString;
                rows = _experts.Where(row => new[] { "productLineCode", "uid" }
                    .All(key => query[key] == null || (string)row[key] == query[key]));
            }
            else
            {
                Reply(e, 404, null);
                return;
            }

            var list = new JArray(rows);
            var data = new JObject { ["total"] = list.Count, ["rows"] = list };
            Reply(e, 200, new JObject { ["code"] = "0", ["msg"] = "ok", ["data"] = data });
        }

        private static void Reply(HttpRequestEventArgs e, int status, JObject json)
        {
            var bytes = Encoding.UTF8.GetBytes(json == null ? "" : json.ToString(Formatting.None));
            e.Response.StatusCode = status;
            e.Response.ContentType = "application/json; charset=utf-8";
            e.Response.ContentLength64 = bytes.Length;
            e.Response.OutputStream.Write(bytes, 0, bytes.Length);
            e.Response.Close();
        }

        internal void Handle(Endpoint endpoint, string text)
        {
            JObject frame;
            try
            {
                frame = JObject.Parse(text);
            }
            catch (JsonException)
            {
                return;
            }

            var from = (string)frame["from"] ?? "";
            var type = (string)frame["type"];
            var content = frame["content"] as JObject ?? new JObject();
            var to = (frame["to"] as JArray ?? new JArray()).Select(t => (string)t).ToList();
            JToken data = null;

            lock (_lock)
            {
                switch (type)
                {
                    case "message":
                        foreach (var uid in to)
                        {
                            if (_users.TryGetValue(endpoint.Path + " " + uid, out var target))
                            {
                                target.SendText(text);
                            }
                            else if (_technicians.ContainsKey(uid))
                            {
                                Answer(endpoint, uid, frame);
                            }
                        }
                        return;
                    case "regist":
                        var key = endpoint.Path + " " + from;
                        if (endpoint.Path == "/herald" && _users.TryGetValue(key, out var older) && older != endpoint)
                        {
                            older.SendText(Frame("kick", Guid.NewGuid().ToString(), from, null).ToString(Formatting.None));
                        }
                        _users[key] = endpoint;
                        _platform[from] = (string)frame["platform"] ?? "pc";
                        break;
                    case "present":
                        _presence[from] = (string)content["status"];
                        break;
                    case "status":
                        data = new JArray((content["uids"] as JArray ?? new JArray()).Select(uid => new JObject
                        {
                            ["uid"] = uid,
                            ["status"] = Presence((string)uid),
                            ["platform"] = _platform.TryGetValue((string)uid, out var p) ? p : "pc"
                        }));
                        break;
                    case "join_room":
                        Join((string)content["room_id"], from, content["role"]);
                        data = new JObject();
                        break;
                    case "room_members":
                        data = new JObject { ["users"] = new JArray(Room((string)content["room_id"]).Select(Member)) };
                        break;
                    case "leave_room":
                        Leave((string)content["room_id"] ?? "", from);
                        data = new JObject();
                        break;
                }
            }

            var reply = Frame(type, (string)frame["id"], from, new JObject { ["code"] = "0", ["msg"] = "ok" });
            if (data != null)
            {
                reply["content"]["data"] = data;
            }
            endpoint.SendText(reply.ToString(Formatting.None));
        }

        internal void Drop(Endpoint endpoint)
        {
            lock (_lock)
            {
                foreach (var key in _users.Where(pair => pair.Value == endpoint).Select(pair => pair.Key).ToList())
                {
                    _users.Remove(key);
                    if (endpoint.Path == "/herald")
                    {
                        _presence[key.Substring(key.IndexOf(' ') + 1)] = "offline";
                    }
                }
            }
        }

        /// <summary>
        /// Answers a message to a technician played here as the technician's program does: an
        /// assistance request with accept, then ready (AssistanceExpertDataInfo);
        /// assistance_inolink_info with a reply of its id carrying the box's address
        /// (AssistInolinkResponseInfo); each command with the box's answer, a command back to the
        /// sender with the same data (InteractiveCommandDataInfo). A break ends its part.
        /// </summary>
        private void Answer(Endpoint sender, string technician, JObject frame)
        {
            var expert = (string)frame["from"];
            var content = frame["content"] as JObject ?? new JObject();
            var data = content["data"] as JObject ?? new JObject();
            var topic = (string)content["topic"];
            var status = (string)data["status"];
            Console.WriteLine("{0}: {1} {2} from {3}", technician, topic, status, expert);
            var replies = new List<JObject>();
            if (topic == "assistance" && status == "request")
            {
                foreach (var answer in new[] { "accept", "ready" })
                {
                    var assistance = new JObject { ["name"] = technician, ["status"] = answer, ["desc"] = "" };
                    var reply = Frame("message", Guid.NewGuid().ToString(), expert, new JObject { ["topic"] = "assistance", ["data"] = assistance });
                    reply["platform"] = "pc";
                    replies.Add(reply);
                }
            }
            else if (topic == "assistance" && status == "break")
            {
                Leave(_technicians[technician], technician);
            }
            else if (topic == "assistance_inolink_info")
            {
                var box = new JObject { ["ip"] = BoxAddress };
                replies.Add(Frame("message", (string)frame["id"], expert, new JObject { ["code"] = 0, ["msg"] = "ok", ["data"] = box }));
            }
            else if (topic == "command")
            {
                replies.Add(Frame("message", Guid.NewGuid().ToString(), expert, new JObject { ["topic"] = "command", ["data"] = data }));
            }

            foreach (var reply in replies)
            {
                reply["from"] = technician;
                sender.SendText(reply.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// Adds a member to a room once, the first as its creator, and tells the others.
        /// </summary>
        private void Join(string roomId, string uid, JToken role)
        {
            var members = Room(roomId);
            if (members.All(m => (string)m["user_id"] != uid))
            {
                var member = new JObject { ["user_id"] = uid, ["role"] = role, ["creator"] = members.Count == 0 };
                Notify(roomId, "join_room", member);
                members.Add(member);
            }
        }

        /// <summary>
        /// Takes a member out of a room and tells the others; the last one out closes the room. A
        /// technician played here ends its part when it leaves.
        /// </summary>
        private void Leave(string roomId, string uid)
        {
            var members = Room(roomId);
            var member = members.FirstOrDefault(m => (string)m["user_id"] == uid);
            members.Remove(member);
            if (_technicians.Remove(uid))
            {
                _presence.Remove(uid);
            }
            if (members.Count == 0)
            {
                _rooms.Remove(roomId);
            }
            else if (member != null)
            {
                Notify(roomId, "leave_room", member);
            }
        }

        /// <summary>
        /// Pushes a join_room or leave_room notification about a member, shaped as 008's
        /// DebugRoomNotificationInfo, to the room's members on /drs; a technician played here
        /// leaves when another member leaves.
        /// </summary>
        private void Notify(string roomId, string topic, JObject member)
        {
            foreach (var other in Room(roomId).ToList())
            {
                var uid = (string)other["user_id"];
                if (_users.TryGetValue("/drs " + uid, out var target))
                {
                    var data = new JObject { ["users"] = new JArray(Member(member)) };
                    var notification = Frame("notification", Guid.NewGuid().ToString(), uid, new JObject { ["topic"] = topic, ["data"] = data });
                    target.SendText(notification.ToString(Formatting.None));
                }
                else if (topic == "leave_room" && _technicians.ContainsKey(uid))
                {
                    Leave(roomId, uid);
                }
            }
        }

        /// <summary>
        /// A member as room_members and the notifications list it.
        /// </summary>
        private JObject Member(JObject member)
        {
            var uid = (string)member["user_id"];
            return new JObject
            {
                ["user_name"] = uid,
                ["user_id"] = uid,
                ["role"] = member["role"],
                ["creator"] = member["creator"],
                ["status"] = Presence(uid),
                ["platform"] = _platform.TryGetValue(uid, out var p) ? p : "pc"
            };
        }

        private string Presence(string uid)
        {
            return uid != null && _presence.TryGetValue(uid, out var status) ? status : "offline";
        }

        private List<JObject> Room(string roomId)
        {
            roomId = roomId ?? "";
            if (!_rooms.TryGetValue(roomId, out var members))
            {
                members = new List<JObject>();
                _rooms[roomId] = members;
            }
            return members;
        }

        private static JObject Frame(string type, string id, string to, JObject content)
        {
            var frame = new JObject
            {
                ["id"] = id,
                ["type"] = type,
                ["from"] = "system",
                ["to"] = new JArray(to),
                ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            if (content != null)
            {
                frame["content"] = content;
            }
            return frame;
        }
    }

    /// <summary>
    /// One WebSocket connection on /herald or /drs.
    /// </summary>
    internal class Endpoint : WebSocketBehavior
    {
        private readonly Server _server;

        public Endpoint(Server server, string path)
        {
            _server = server;
            Path = path;
        }

        public string Path { get; }

        public void SendText(string text)
        {
            if (State == WebSocketState.Open)
            {
                Send(text);
            }
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            if (e.IsText)
            {
                _server.Handle(this, e.Data);
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            _server.Drop(this);
        }
    }
}
