// Stand-in for the game's server, which is not here: a small HTTP server on a loopback port. It takes the game's
// posts ({"data":{"rpc":..,...}}, rpc numbers as Net and the dialogs send them), keeps in memory what it is sent
// (names, avatars, war scores, endless records, feedback) and answers from that alone; a redeem code is always refused.
// The cross-promotion list is the operator's: GameLists.json beside this file, read when the server starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public class GameServer
    {
        class Entry { public string deviceID; public int level, starsNum; public double score; }

        readonly object gate = new object();
        readonly Dictionary<string, string> names = new Dictionary<string, string>();
        readonly Dictionary<string, int> avatars = new Dictionary<string, int>();
        // board type -> one entry per device, in the order first sent; type 0 is the war board
        readonly Dictionary<int, List<Entry>> boards = new Dictionary<int, List<Entry>>();
        readonly List<string> proposals = new List<string>();
        JArray gameLists;
        TcpListener listener;
        Task loop;

        /// <summary>The address to post to, e.g. "http://127.0.0.1:8765/".</summary>
        public string Url { get; private set; }

        /// <summary>The feedback received (rpc 108), as "nickName: content".</summary>
        public List<string> Proposals { get { lock (gate) return proposals.ToList(); } }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port; see Url).</summary>
        public void Start(int port)
        {
            gameLists = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "GameLists.json")));
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            loop = Task.Run(Accept);
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Stop();
            try { loop.Wait(); } catch (AggregateException) { }
            listener = null;
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var head = new List<byte>();
                while (head.Count < 4 || !(head[^4] == '\r' && head[^3] == '\n' && head[^2] == '\r' && head[^1] == '\n'))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Add((byte)b);
                }
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                int length = 0;
                foreach (var line in lines)
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                var body = new byte[length];
                for (int read = 0, n; read < length; read += n)
                    if ((n = stream.Read(body, read, length - read)) <= 0) return;

                int status = 200;
                JObject reply;
                try { reply = Answer(JObject.Parse(Encoding.UTF8.GetString(body))["data"] as JObject, ref status); }
                catch (JsonException) { status = 400; reply = Result(0, "bad request"); }
                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                var header = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Bad Request") + "\r\nContent-Type: application/json; charset=utf-8\r\n"
                    + "Content-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(header));
                stream.Write(bytes);
            }
        }

        JObject Answer(JObject data, ref int status)
        {
            if (data == null) { status = 400; return Result(0, "bad request"); }
            string device = (string)(data["deviceID"] ?? data["deviceId"]) ?? "";
            lock (gate)
            {
                switch ((int?)data["rpc"] ?? 0)
                {
                    case 101: // login
                        names[device] = (string)data["nickName"] ?? "";
                        avatars[device] = (int?)data["avatarID"] ?? 0;
                        return Result(1, null);
                    case 102: // a war score or an endless record (UploadScoreJson)
                        Keep((int?)data["type"] ?? 0, device, (int?)data["level"] ?? 0, (int?)data["startsNum"] ?? 0, (double?)data["score"] ?? 0);
                        return Result(1, null);
                    case 103: // avatar
                        avatars[device] = (int?)data["avatarID"] ?? 0;
                        return Result(1, null);
                    case 104: // redeem code
                        return Result(0, "兑换码无效!");
                    case 105:
                        return Rankings((int?)data["type"] ?? 0, (int?)data["rankStart"] ?? 0, (int?)data["rankCount"] ?? 0, device);
                    case 106: // cross-promotion list
                        return new JObject { ["msgs"] = new JObject { ["gameLists"] = gameLists } };
                    case 107: // nickname
                        names[device] = (string)data["nickName"] ?? "";
                        return Result(1, null);
                    case 108: // feedback
                        proposals.Add((string)data["nickName"] + ": " + (string)data["content"]);
                        return Result(1, null);
                    default:
                        status = 400;
                        return Result(0, "unknown rpc");
                }
            }
        }

        // the error is JSON null on success: the dialogs show any non-null error text
        static JObject Result(int result, string error) =>
            new JObject { ["msgs"] = new JObject { ["result"] = result, ["error"] = error } };

        void Keep(int type, string device, int level, int starsNum, double score)
        {
            if (!boards.TryGetValue(type, out var board)) boards[type] = board = new List<Entry>();
            var entry = board.Find(e => e.deviceID == device);
            if (entry == null) board.Add(entry = new Entry { deviceID = device });
            entry.level = level;
            entry.starsNum = starsNum;
            entry.score = score;
        }

        // war (type 0): by tier, then stars, then points; other boards (endless meters): by score; ties in the order first sent.
        // rankIndex is 0-based; myRank is the asker's 0-based place, -1 if it is not on the board.
        JObject Rankings(int type, int rankStart, int rankCount, string device)
        {
            var board = boards.TryGetValue(type, out var kept) ? kept : new List<Entry>();
            var order = type == 0
                ? board.OrderByDescending(e => e.level).ThenByDescending(e => e.starsNum).ThenByDescending(e => e.score).ToList()
                : board.OrderByDescending(e => e.score).ToList();
            var rows = new JArray();
            for (int i = Math.Max(rankStart, 0); i < order.Count && i < rankStart + rankCount; i++)
                rows.Add(new JObject
                {
                    ["nickName"] = names.TryGetValue(order[i].deviceID, out var name) ? name : "",
                    ["avatarID"] = avatars.TryGetValue(order[i].deviceID, out var avatar) ? avatar : 0,
                    ["score"] = order[i].score,
                    ["level"] = order[i].level,
                    ["starsNum"] = order[i].starsNum,
                    ["rankIndex"] = i,
                });
            return new JObject
            {
                ["msgs"] = new JObject { ["type"] = type, ["myRank"] = order.FindIndex(e => e.deviceID == device), ["rankLists"] = rows }
            };
        }
    }
}
