// Stand-in for the game's legacy socket servers (rooms and hall chat): a TCP listener on 127.0.0.1 speaking the
// program's line framing (GameBase.CardNetClient.frame / unframe, UTF-8). It answers the heartbeat's probe
// (<c_Delay> with <s_Delay>) and the alive test (<c_Test_Alive> with <s_Test_Alive>), and passes a room chat
// (<cg_Chat> room, addressee, content) to every connection as <sg_Chat> room, sender, addressee, content; the
// socket has no sign-in, so the sender is left empty. Other messages get no answer.
using System;
using System.Collections.Generic;
using System.IO;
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
                    }
                }
            }
            catch (Exception) { }
            lock (gate) connections.Remove(client);
            client.Dispose();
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
