// Starts the game server stand-in on the port settings.json maps game.example to, and its legacy socket on the
// port chat.example is mapped to; Ctrl+C stops it.
using System;
using System.Threading;
using BestHTTP;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            if (!Settings.Hosts.TryGetValue("game.example", out var local))
            {
                Console.Error.WriteLine("settings.json maps no address for game.example");
                Environment.Exit(1);
            }
            var port = new Uri(local).Port;
            Server.Start(port);
            if (Settings.Hosts.TryGetValue("chat.example", out var chat))
            {
                LegacySocket.Start(new Uri(chat).Port);
                Console.WriteLine($"legacy socket on 127.0.0.1:{new Uri(chat).Port}");
            }
            Console.WriteLine($"game server stand-in on http://127.0.0.1:{port}/ (Ctrl+C stops it)");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
            Server.Stop();
            LegacySocket.Stop();
        }
    }
}
