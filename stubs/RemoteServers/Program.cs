// Stand-in for the outside servers of the login plug-in (004) and the remote-debug plug-in (008),
// played on this machine: the login service (POST /auth/uweb/login), the product-line and expert
// lists (GET .../product-line/list, .../expert/list) and the message and debug-room WebSocket
// servers (/herald, /drs). Binds to 127.0.0.1 only.
// Usage: mono RemoteServers.exe <port> [--lines rows.json] [--experts rows.json]
// (each file a JSON array of the list's rows; no lines or experts by default). Each console line
// "invite <technicianId> <expertId>" plays a technician's program that invites the expert, a user
// registered on /herald, into a debug room and answers there (Server.Invite).
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace RemoteServers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.WriteLine("usage: RemoteServers <port> [--lines rows.json] [--experts rows.json]");
                return;
            }

            var lines = new JArray();
            var experts = new JArray();
            for (var i = 1; i + 1 < args.Length; i += 2)
            {
                var rows = JArray.Parse(File.ReadAllText(args[i + 1]));
                if (args[i] == "--lines")
                {
                    lines = rows;
                }
                else if (args[i] == "--experts")
                {
                    experts = rows;
                }
            }

            var server = new Server(port, lines, experts);
            server.Start();
            Console.WriteLine("RemoteServers on http://127.0.0.1:{0} (ws /herald, /drs)", port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 3 && words[0] == "invite")
                {
                    Console.WriteLine(server.Invite(words[1], words[2]) ? "invited " + words[2] : words[2] + " is not on /herald");
                }
                else if (words.Length > 0)
                {
                    Console.WriteLine("usage: invite <technicianId> <expertId>");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
