// Stand-in for the game's server: a small HTTP listener on 127.0.0.1 that answers the requests the
// game sends (server time, uid, player state, points, packages, activities, cd-keys) from the
// request and its own memory. Start() returns the base URL for GAME_SERVER_URL; a fixed address
// in the game becomes a path on it (":9080/" the game server, ":9300/braredex" and ":8091/" the
// time, ":8080/cdkey_2/..." the cd-keys).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Server
    {
        public class Player
        {
            public int Uid;
            public string Name = string.Empty;
            public int Honor;
            public int Score;
            public int Attack;
            public int Defend;
            public int Power;
            // Packages bought, by package id: how many.
            public Dictionary<uint, uint> Bought = new Dictionary<uint, uint>();
            // Goods added through cd-keys: type, id, num.
            public List<int[]> Goods = new List<int[]>();
        }

        // What the server remembers. Lock Sync while reading it during a run.
        public static readonly object Sync = new object();
        public static readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();
        // Cat-and-dog event points by machine code.
        public static readonly Dictionary<string, int> Points = new Dictionary<string, int>();
        // Honour price of each honour-shop package, from the game's honorshop table; a package not
        // listed is not on sale.
        public static readonly Dictionary<uint, int> Prices = new Dictionary<uint, int>();
        // Known cd-keys and their reward ([[type, id, num], ...]); a reported key is used up.
        public static readonly Dictionary<string, string> CdKeys = new Dictionary<string, string>();
        public static readonly HashSet<string> UsedCdKeys = new HashSet<string>();
        // Every game command received, in order.
        public static readonly List<uint> Commands = new List<uint>();
        // The server time; null follows the clock.
        public static DateTimeOffset? Time;
        // Activity states: collection and turntable 1 = running, QQ 0 = open.
        public static int CollectState = 1;
        public static int TurntableState = 1;
        public static int QQState = 0;

        const int SUCCEED = 0;
        const int ACCOUNT_ERR = 1;
        const int NOT_ON_SALE = 2;
        const int HONOR_SHORT = 3;

        static readonly byte[] m_key = Encoding.ASCII.GetBytes("fps-pvp-9080");
        static HttpListener m_listener;
        static string m_url;
        static int m_nextUid;

        // Starts the server (once; a second call returns the same URL) with an empty memory, but for
        // the honour prices.
        public static string Start()
        {
            lock (Sync)
            {
                if (m_listener != null)
                {
                    return m_url;
                }
                Players.Clear();
                Points.Clear();
                Prices.Clear();
                LoadPrices();
                CdKeys.Clear();
                UsedCdKeys.Clear();
                Commands.Clear();
                m_nextUid = 10001;
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                m_url = "http://127.0.0.1:" + port + "/";
                m_listener = new HttpListener();
                m_listener.Prefixes.Add(m_url);
                m_listener.Start();
                HttpListener listener = m_listener;
                Task.Run(() => Serve(listener));
                return m_url;
            }
        }

        public static void Stop()
        {
            lock (Sync)
            {
                if (m_listener != null)
                {
                    m_listener.Close();
                    m_listener = null;
                }
            }
        }

        // Resources/honorshop.csv beside the program: a note line, the '#'-separated header, rows.
        static void LoadPrices()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "honorshop.csv"));
            List<string> keys = new List<string>(lines[1].Split('#'));
            for (int i = 2; i < lines.Length; i++)
            {
                string[] row = lines[i].Split('#');
                if (row.Length == keys.Count)
                {
                    Prices[uint.Parse(row[keys.IndexOf("goods_ID")])] = int.Parse(row[keys.IndexOf("price")]);
                }
            }
        }

        static DateTimeOffset Now
        {
            get { return Time ?? DateTimeOffset.UtcNow; }
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] answer = null;
                try
                {
                    lock (Sync)
                    {
                        answer = Answer(context.Request);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("GameServer: " + e.Message);
                }
                context.Response.StatusCode = answer == null ? 404 : 200;
                if (answer != null)
                {
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                context.Response.Close();
            }
        }

        static byte[] Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (path.EndsWith(":9080/"))
            {
                byte[] body;
                using (MemoryStream stream = new MemoryStream())
                {
                    request.InputStream.CopyTo(stream);
                    body = stream.ToArray();
                }
                return Game(body);
            }
            if (path.EndsWith("/braredex") || path.EndsWith(":8091/"))
            {
                return Encoding.ASCII.GetBytes(Now.ToUnixTimeSeconds().ToString());
            }
            if (path.EndsWith("/get_cdkey_award.php") || path.EndsWith("/report_cdkey_award.php"))
            {
                string key = JsonDocument.Parse(request.QueryString["key"]).RootElement.GetProperty("cdkey").GetString();
                string reward;
                if (!CdKeys.TryGetValue(key, out reward) || UsedCdKeys.Contains(key))
                {
                    return Encoding.UTF8.GetBytes("[1,\"兑换码无效\"]");
                }
                if (path.EndsWith("/report_cdkey_award.php"))
                {
                    UsedCdKeys.Add(key);
                }
                return Encoding.UTF8.GetBytes("[0," + reward + "]");
            }
            return null;
        }

        // The request: the packet in Base64, XOR-encrypted; the packet: command id and uid (4 bytes
        // each, big-endian) and the message. The answer: command id + 1 and the message,
        // zlib-compressed, XOR-encrypted, with one extra byte at the end.
        static byte[] Game(byte[] body)
        {
            byte[] packet = Convert.FromBase64String(Encoding.UTF8.GetString(Xor(body)));
            uint cmd = (uint)(packet[0] << 24 | packet[1] << 16 | packet[2] << 8 | packet[3]);
            int uid = packet[4] << 24 | packet[5] << 16 | packet[6] << 8 | packet[7];
            byte[] content = new byte[packet.Length - 8];
            Array.Copy(packet, 8, content, 0, content.Length);
            Commands.Add(cmd);
            Message res = Command(cmd, uid, Message.Parse(content));
            if (res == null)
            {
                return null;
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Optimal))
            {
                uint rspCmd = cmd + 1;
                zlib.Write(new byte[] { (byte)(rspCmd >> 24), (byte)(rspCmd >> 16), (byte)(rspCmd >> 8), (byte)rspCmd }, 0, 4);
                byte[] msg = res.ToBytes();
                zlib.Write(msg, 0, msg.Length);
            }
            byte[] answer = Xor(packed.ToArray());
            Array.Resize(ref answer, answer.Length + 1);
            return answer;
        }

        static byte[] Xor(byte[] data)
        {
            byte[] res = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                res[i] = (byte)(data[i] ^ m_key[i % m_key.Length]);
            }
            return res;
        }

        // Each answer is the game's response contract, field numbers as there.
        static Message Command(uint cmd, int uid, Message req)
        {
            Message res = new Message();
            Player player;
            Players.TryGetValue(uid, out player);
            switch (cmd)
            {
                case 100000: // GetUidReq -> GetUidRes {1 status, 2 uid}
                    player = new Player { Uid = m_nextUid++ };
                    Players[player.Uid] = player;
                    return res.Set(1, SUCCEED).Set(2, player.Uid);
                case 100002: // UploadStatisticsReq {1 player: UserInfo} -> status only
                    if (player == null)
                    {
                        return res.Set(1, ACCOUNT_ERR);
                    }
                    Message info = req.Msg(1);
                    player.Name = info.Str(1);
                    player.Honor = (int)info.Int(2);
                    player.Score = (int)info.Int(3);
                    player.Attack = (int)info.Int(4);
                    player.Defend = (int)info.Int(5);
                    player.Power = (int)info.Int(6);
                    return res.Set(1, SUCCEED);
                case 100016: // GetPlayerStateReq {1 uid, 2 attack, 3 defend} -> GetPlayerStateRes {1 status, 2 player}
                    Players.TryGetValue((int)req.Int(1), out player);
                    if (player == null)
                    {
                        return res.Set(1, ACCOUNT_ERR).Set(2, new Message());
                    }
                    player.Attack = (int)req.Int(2);
                    player.Defend = (int)req.Int(3);
                    return res.Set(1, SUCCEED).Set(2, UserInfo(player));
                case 100018: // AddServerGoodsReq {1 add_goods_list: GoodsInfo {1 type, 2 id, 3 num}} -> AddServerGoodsRes {1 status}
                    if (player == null)
                    {
                        return res.Set(1, ACCOUNT_ERR);
                    }
                    foreach (Message goods in req.Msgs(1))
                    {
                        player.Goods.Add(new int[] { (int)goods.Int(1), (int)goods.Int(2), (int)goods.Int(3) });
                    }
                    return res.Set(1, SUCCEED);
                case 100060: // GetActiveInfoReq {1 active_type} -> GetActiveInfoRes {1 status, 2 collect_info {1 state}, 3 turntable_info {1 state, 2 start, 3 end}, 4 newest_active_id}
                    res.Set(1, SUCCEED).Set(2, new Message().Set(1, CollectState));
                    res.Set(3, new Message().Set(1, TurntableState).Set(2, Now.AddDays(-1).ToUnixTimeSeconds()).Set(3, Now.AddDays(7).ToUnixTimeSeconds()));
                    return res.Set(4, 1);
                case 100062: // QueryQQActiveReq -> QueryQQActiveRes {1 status, 2 state, 3 activeinfo {1 cur_timestamp}}
                    return res.Set(1, SUCCEED).Set(2, QQState).Set(3, new Message().Set(1, Now.ToUnixTimeSeconds()));
                case 100072: // CSQueryPointsReq {1 machine_code, 2 type} -> CSQueryPointsRes {1 status, 2 Points}
                case 100074: // CSUploadPointsReq {1 machine_code, 2 type, 3 phone_num, 4 Points} -> CSQueryPointsRes; the best score is kept
                    string machine = req.Str(1);
                    int points;
                    Points.TryGetValue(machine, out points);
                    if (cmd == 100074)
                    {
                        points = Points[machine] = Math.Max(points, (int)req.Int(4));
                    }
                    return res.Set(1, SUCCEED).Set(2, points);
            }
            if (player == null)
            {
                return res.Set(1, ACCOUNT_ERR);
            }
            switch (cmd)
            {
                case 100004: // QueryBaseInfoReq -> QueryBaseInfoRes {1 status, 2 base_info {1 level}}
                    return res.Set(1, SUCCEED).Set(2, new Message().Set(1, 1));
                case 100008: // RMBSynPackgeReq {1 packge_info} -> RMBSynPackgeRes {1 status, 2 packge_info}
                case 100012: // RMBPaySuccessReq {1 packge_info, 2 statistics_info} -> RMBPaySuccessRes {1 status, 2 packge_info}
                    return res.Set(1, SUCCEED).Set(2, Buy(player, req.Msg(1)));
                case 100014: // GameCurrencyBuyPackgeReq {1 packge_info} -> GameCurrencyBuyPackgeRes {1 status, 2 goods_info, 3 remained_money}
                    int price;
                    Message packge = req.Msg(1);
                    if (!Prices.TryGetValue((uint)packge.Int(1), out price))
                    {
                        return res.Set(1, NOT_ON_SALE);
                    }
                    if (player.Honor < price)
                    {
                        return res.Set(1, HONOR_SHORT);
                    }
                    player.Honor -= price;
                    return res.Set(1, SUCCEED).Set(2, Buy(player, packge)).Set(3, player.Honor);
                case 100026: // QueryPackgeBuyNumReq {1 packge_id} -> QueryPackgeBuyNumRes {1 status, 2 packge_list}
                    res.Set(1, SUCCEED);
                    foreach (KeyValuePair<uint, uint> bought in player.Bought)
                    {
                        if (req.Int(1) == 0 || req.Int(1) == bought.Key)
                        {
                            res.Set(2, new Message().Set(1, bought.Key).Set(3, bought.Value));
                        }
                    }
                    return res;
                case 100052: // GetRobListReq -> GetRobListRes {1 status, 2 roblist}: nobody to rob here
                case 100054: // GetRobbersReq -> GetRobbersRes {1 status, 2 robbers}: nor robbers
                    return res.Set(1, SUCCEED);
                case 100056: // QueryFinancialReq -> QueryFinancialRes {1 status, 2 financial_level, 3 financial_info, 4 levelup_cost}
                    return res.Set(1, SUCCEED).Set(2, 1);
            }
            return null;
        }

        // PackgeInfo {1 packge_ID, 2 packge_num, 3 cur_buy_num, 4 money_type}: counts the purchase.
        static Message Buy(Player player, Message packge)
        {
            uint id = (uint)packge.Int(1);
            uint num;
            player.Bought.TryGetValue(id, out num);
            num += (uint)Math.Max(1, packge.Int(2));
            player.Bought[id] = num;
            return new Message().Set(1, id).Set(2, packge.Int(2)).Set(3, num).Set(4, packge.Int(4));
        }

        // UserInfo {1 name, 2 honor, 3 score, 4 attack, 5 defend, 6 power, 7 rank}
        static Message UserInfo(Player player)
        {
            int rank = 1;
            foreach (Player other in Players.Values)
            {
                if (other.Score > player.Score)
                {
                    rank++;
                }
            }
            return new Message().Set(1, player.Name).Set(2, player.Honor).Set(3, player.Score).Set(4, player.Attack)
                .Set(5, player.Defend).Set(6, player.Power).Set(7, rank);
        }
    }
}
