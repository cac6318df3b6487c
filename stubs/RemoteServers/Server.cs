// Stand-in for the login service, the product-line/expert lists and the /herald and /drs
// WebSocket servers of the remote-debug plug-in (see Program.cs). Each WebSocket request is
// answered with its own id and type and content code "0", msg "ok"; "message" frames are relayed
// to the registered users in their "to"; a second "regist" of a user on /herald pushes
// {"type":"kick","to":[uid]} to that user's older connection, as 008's kick handler on that
// socket expects when the same account logs in elsewhere (its msgHaveSameAccountLogin).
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
        private readonly HttpServer _http;
        private readonly JArray _lines;
        private readonly JArray _experts;
        private readonly object _lock = new object();
        private readonly Dictionary<string, Endpoint> _users = new Dictionary<string, Endpoint>();
        private readonly Dictionary<string, string> _presence = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _platform = new Dictionary<string, string>();
        private readonly Dictionary<string, List<JObject>> _rooms = new Dictionary<string, List<JObject>>();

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
                rows = _lines;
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
                        var joined = Room((string)content["room_id"]);
                        if (joined.All(m => (string)m["user_id"] != from))
                        {
                            joined.Add(new JObject
                            {
                                ["user_id"] = from,
                                ["role"] = content["role"],
                                ["creator"] = joined.Count == 0
                            });
                        }
                        data = new JObject();
                        break;
                    case "room_members":
                        data = new JObject
                        {
                            ["users"] = new JArray(Room((string)content["room_id"]).Select(m => new JObject
                            {
                                ["user_name"] = m["user_id"],
                                ["user_id"] = m["user_id"],
                                ["role"] = m["role"],
                                ["creator"] = m["creator"],
                                ["status"] = Presence((string)m["user_id"]),
                                ["platform"] = _platform.TryGetValue((string)m["user_id"], out var p) ? p : "pc"
                            }))
                        };
                        break;
                    case "leave_room":
                        var roomId = (string)content["room_id"] ?? "";
                        Room(roomId).RemoveAll(m => (string)m["user_id"] == from);
                        if (_rooms[roomId].Count == 0)
                        {
                            _rooms.Remove(roomId);
                        }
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
