using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using BestHTTP;
using clojure.lang;
using Common;
using Components;
using Components.GameEntrance;
using Components.Team;
using GameServer;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Guild
{
    // The app under the host's scenes (example/UnityHost), signed in as the settings' user (player1) at the game
    // server stand-in, which is started in-process on free ports: its pull API, the guild service on its /guild/ path
    // and its legacy socket, the hall. Each test starts its own, with no guilds and new wallets.
    public sealed class GuildWorld : IDisposable
    {
        public const string User = "player1";
        public readonly int ChatPort;
        string[] served = new string[0];

        public GuildWorld()
        {
            var port = StartGameServer();
            ChatPort = FreePort();
            LegacySocket.Start(ChatPort);
            GameServer.Guild.Clear();
            Server.ResetHome();
            Settings.Hosts["guild-service.example"] = "http://127.0.0.1:" + port + "/guild";
            Settings.Hosts["chat.example"] = "tcp://127.0.0.1:" + ChatPort;
            // The hall's controller is the app's one for good: it follows the AppController of its first use.
            typeof(TeamChatController).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("AppController").AddComponent<AppController>();
            RunUntil(() => Find("Home UI/ConsortiaBtn")?.activeSelf == true);
        }

        public void Dispose()
        {
            foreach (var id in served) Server.Fields.Remove(id);
            // The hall's queue is the app's for good: the guild leaves it, and what is still queued goes nowhere.
            App.GlobalSceneCtrler?.ConsortiaCtrler.DisconnectTeamHall(true);
            TeamChatController.Instance.ModelQueue.Update();
            StopGameServer();
            LegacySocket.Stop();
            Server.ResetHome();
            foreach (var host in new[] { "guild-service.example", "chat.example" })
                Settings.Hosts.TryRemove(host, out _);
        }

        /// <summary>
        /// Serves the hall (the MultiChat field "hall" at chat.example) and the fields given (id, game type) at the
        /// stand-in, and signs the user in again with the same token, so the entrance asks for its servers anew.
        /// </summary>
        public void ServeTheHall(params (string id, string type)[] more)
        {
            Server.ServeHall();
            foreach (var (id, type) in more) Server.Fields[id] = new Field { GameType = Keyword.intern(null, type) };
            served = more.Select(f => f.id).Append("hall").ToArray();
            var token = ((IFn)App.CljSystem.Context.Get(Clj.Keyword("f-token"))).invoke(Clj.Keyword("oauth"));
            App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("event-id", "sign-in"),
                Clj.Keyword("username"), User, Clj.Keyword("oauth"), token));
            RunUntil(() => served.All(id => ClojureObjectConverter.CastMap(GameEntranceCtrler.GameServers)?.Cast<IMapEntry>().Any(kv => RT.get(kv.val(), id) != null) == true));
        }

        /// <summary>Runs frames of frameTime seconds, one each 5 ms, until done or 10 s.</summary>
        public static void RunUntil(Func<bool> done, float frameTime = 0.005f)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(5);
                StandInPlayer.RunFrame(frameTime);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>Runs frames for a while, for what should not happen to have had its chance.</summary>
        public static void Idle(int ms = 300) => RunUntilOrNot(() => false, ms);

        static void RunUntilOrNot(Func<bool> done, int ms)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms)
            {
                Thread.Sleep(5);
                StandInPlayer.RunFrame(0.005f);
            }
        }

        /// <summary>The object at the path from a root, shown or hidden; null when there is none.</summary>
        public static GameObject Find(string path) => StandInPlayer.Roots.Select(r => path.StartsWith(r.name + "/") ? r.transform.Find(path.Substring(r.name.Length + 1)) : null)
            .FirstOrDefault(t => t != null)?.gameObject;

        public static bool Shown(string path) => Find(path)?.activeInHierarchy == true;

        public static string Text(string path) => Find(path).GetComponent<Text>()?.text ?? Find(path).GetComponent<InputField>().text;

        /// <summary>Clicks the shown button at the path, as the host does, and runs a frame.</summary>
        public static void Click(string path)
        {
            StandInPlayer.RunFrame(0f);
            Assert.True(Shown(path), path + " is not shown");
            Find(path).GetComponent<Button>().onClick.Invoke();
            StandInPlayer.RunFrame(0.005f);
        }

        /// <summary>Types into the input field at the path, as the host does, and runs a frame.</summary>
        public static void Type(string path, string text)
        {
            StandInPlayer.RunFrame(0f);
            var input = Find(path).GetComponent<InputField>();
            input.text = text;
            input.onEndEdit.Invoke(text);
            StandInPlayer.RunFrame(0.005f);
        }

        /// <summary>The shown confirmation box's message; null when none is shown.</summary>
        public static string Question() => Shown("Global UI/ConfirmationBox") ? Text("Global UI/ConfirmationBox/messageText") : null;

        public static void Answer(bool yes) => Click("Global UI/ConfirmationBox/" + (yes ? "yesButton" : "noButton"));

        public static string Notice() => Shown("Global UI/MessageBox") ? Text("Global UI/MessageBox/messageText") : null;

        public static void Ok() => Click("Global UI/MessageBox/okButton");
    }
}
