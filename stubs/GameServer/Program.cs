// Starts the game server stand-in on the port settings.json maps game.example to, and its legacy socket on the
// port chat.example is mapped to, served as the MultiChat field "hall"; Ctrl+C stops it. A line "match <field>"
// typed in matches the settings' user into a game at the field, as a queue there does; "event <edn>" pushes the event
// on that user's app event streams. A turn left unplayed for 15 s makes the seat managed: the server plays its turns,
// 1 s after each comes, until the room's auto-play mark is cancelled.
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
                Server.ServeHall();
                Console.WriteLine($"legacy socket on 127.0.0.1:{new Uri(chat).Port}");
            }
            Console.WriteLine($"game server stand-in on http://127.0.0.1:{port}/ (Ctrl+C stops it)");
            foreach (var field in Server.Fields.Keys) Server.TurnMilliseconds[field] = 15000;
            Server.ManagedMilliseconds = 1000;
            new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) if (line.StartsWith("match ")) Console.WriteLine(Server.Match(Settings.User, line.Substring(6).Trim()) ? "matched" : "no such field"); else if (line.StartsWith("event ")) Server.PushAppEvent(Settings.User, line.Substring(6)); }) { IsBackground = true }.Start();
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
