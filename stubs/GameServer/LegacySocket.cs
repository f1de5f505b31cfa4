// Stand-in for the game's legacy socket servers (rooms and hall chat): a TCP listener on 127.0.0.1 speaking the
// program's line framing (GameBase.CardNetClient.frame / unframe, UTF-8). It answers the heartbeat's probe
// (<c_Delay> with <s_Delay>) and the alive test (<c_Test_Alive> with <s_Test_Alive>), and passes a room chat
// (<cg_Chat> room, addressee, content) to every connection as <sg_Chat> room, sender, addressee, content; a room
// connection has no sign-in, so the sender is left empty. As the hall (the chat server), it logs a user on (<ch_Logon>
// user, password, version, sign, device, 0, answered <sh_Logon> success, user, chat interval ms, max chats,
// version) and passes a logged-on user's hall chat (<cg_Chat> addressee, content) to every logged-on connection as
// <sh_Chat> sender, addressee, content; guild chat (<c_Consortia_Chat> addressee, content) to the online members of
// the user's guild (Guild) as <s_Consortia_Chat> sender, [addressee,] content; channel chat (<c_Channel_Chat>
// addressee, content, type, has-addressee) to the addressee and the sender as <s_Channel_Chat> sender, addressee,
// content, type; and answers <ch_Consortia_Leaguer> user, guild with <sh_Consortia_Leaguer> user, guild and
// "name,," for each online member. A guild's online members hear when a member logs on or leaves (a sender-less
// <s_Consortia_Chat> naming the member by its playername markup). Hall messages before the logon get <s_Error>.
// Other messages get no answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameBase;

namespace GameServer
{
    public static class LegacySocket
    {
        static readonly object gate = new object();
        static readonly List<TcpClient> connections = new List<TcpClient>();
        static readonly Dictionary<TcpClient, string> hallUsers = new Dictionary<TcpClient, string>();
        static TcpListener listener;

        /// <summary>Listens on 127.0.0.1:port.</summary>
        public static void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            var on = listener;
            new Thread(() => Accept(on)) { IsBackground = true, Name = "LegacySocket" }.Start();
        }

        /// <summary>Stops listening and closes every connection, as a server going down does.</summary>
        public static void Stop()
        {
            listener?.Stop();
            listener = null;
            lock (gate)
            {
                foreach (var c in connections) c.Dispose();
                connections.Clear();
                hallUsers.Clear();
            }
        }

        static void Accept(TcpListener on)
        {
            while (true)
            {
                TcpClient client;
                try { client = on.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (gate) connections.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using var lines = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = lines.ReadLine()) != null)
                {
                    var msg = CardNetClient.unframe(line);
                    switch (msg[0])
                    {
                        case "<c_Delay>":
                            Send(client, new List<string> { "<s_Delay>" });
                            break;
                        case "<c_Test_Alive>":
                            Send(client, new List<string> { "<s_Test_Alive>" });
                            break;
                        case "<cg_Chat>" when msg.Count == 4:
                            List<TcpClient> all;
                            lock (gate) all = new List<TcpClient>(connections);
                            foreach (var c in all) Send(c, new List<string> { "<sg_Chat>", msg[1], "", msg[2], msg[3] });
                            break;
                        case "<ch_Logon>" when msg.Count >= 2:
                            lock (gate) hallUsers[client] = msg[1];
                            Send(client, new List<string> { "<sh_Logon>", "success", msg[1], "1000", "50", "1.0" });
                            TellGuild(msg[1], "上线了");
                            break;
                        case "<cg_Chat>" or "<c_Consortia_Chat>" or "<c_Channel_Chat>" or "<ch_Consortia_Leaguer>" when UserOf(client) == null:
                            Send(client, new List<string> { "<s_Error>", "请先登录聊天服务" });
                            break;
                        case "<cg_Chat>" when msg.Count == 3:
                            foreach (var c in Hall(_ => true))
                                Send(c, new List<string> { "<sh_Chat>", UserOf(client), msg[1], msg[2] });
                            break;
                        case "<c_Consortia_Chat>" when msg.Count == 3:
                            var team = Guild.TeamOf(UserOf(client));
                            var said = string.IsNullOrEmpty(msg[1])
                                ? new List<string> { "<s_Consortia_Chat>", UserOf(client), msg[2] }
                                : new List<string> { "<s_Consortia_Chat>", UserOf(client), msg[1], msg[2] };
                            foreach (var c in Hall(u => team != null && Guild.TeamOf(u) == team)) Send(c, said);
                            break;
                        case "<c_Channel_Chat>" when msg.Count == 5:
                            var from = UserOf(client);
                            foreach (var c in Hall(u => u == from || u == msg[1]))
                                Send(c, new List<string> { "<s_Channel_Chat>", from, msg[1], msg[2], msg[3] });
                            break;
                        case "<ch_Consortia_Leaguer>" when msg.Count == 3:
                            var online = Hall(_ => true).Select(UserOf).Where(u => Guild.TeamOf(u) == msg[2]).Distinct().Select(u => u + ",,");
                            Send(client, new List<string> { "<sh_Consortia_Leaguer>", msg[1], msg[2] }.Concat(online).ToList());
                            break;
                    }
                }
            }
            catch (Exception) { }
            var user = UserOf(client);
            lock (gate)
            {
                connections.Remove(client);
                hallUsers.Remove(client);
            }
            client.Dispose();
            if (user != null) TellGuild(user, "离开了");
        }

        static string UserOf(TcpClient client)
        {
            lock (gate) return hallUsers.TryGetValue(client, out var user) ? user : null;
        }

        /// <summary>The logged-on connections whose user passes the test.</summary>
        static List<TcpClient> Hall(Func<string, bool> test)
        {
            lock (gate) return hallUsers.Where(kv => test(kv.Value)).Select(kv => kv.Key).ToList();
        }

        /// <summary>Tells the online members of the user's guild that the user came or left.</summary>
        static void TellGuild(string user, string what)
        {
            var team = Guild.TeamOf(user);
            if (team == null) return;
            var notice = new List<string> { "<s_Consortia_Chat>", "{\\\\playername=" + user + "}" + user + "{//}" + what };
            foreach (var c in Hall(u => Guild.TeamOf(u) == team)) Send(c, notice);
        }

        static void Send(TcpClient client, List<string> msg)
        {
            var bytes = Encoding.UTF8.GetBytes(CardNetClient.frame(msg) + "\n");
            try
            {
                lock (client) client.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception) { }
        }
    }
}
