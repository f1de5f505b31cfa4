using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BestHTTP;
using clojure.lang;
using Common;
using GameServer;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace IntegratedClient.Tests.DataSync
{
    // The program's start against the game server stand-in, started in-process on a free port that the
    // settings map game.example to: AppController signs in, which stores the token, asks for the user's
    // games and opens the game events stream.
    public sealed class SignedInClient : IDisposable
    {
        public SignedInClient()
        {
            DataSyncTests.StartGameServer();
            Server.Fields["big-two-fixed"] = new Field { GameType = Keyword.intern(null, "big-two"), Rules = "{:nb-players 4 :shuffle? false}" };
            new GameObject("AppController").AddComponent<AppController>();
            var connected = DataSyncTests.Listen("event-id", "sse-connection-state-change");
            DataSyncTests.RunUntil(() => DataSyncTests.DbKv(DataSyncTests.K("in-games")) != null && connected.Count > 0);
        }

        public void Dispose() => DataSyncTests.StopGameServer();
    }

    public class DataSyncTests : IClassFixture<SignedInClient>
    {
        internal static Keyword K(string name) => Keyword.intern(null, name);

        static object Edn(string text) => Clj.Read(text);

        static object Game(string fn, params object[] args) => RT.var("norsavel.game-protocols.game", fn).applyTo(RT.seq(args));

        /// <summary>A port free on this machine now, for a server the test starts.</summary>
        /// <summary>
        /// A fresh stand-in player with the host's scenes defined, and the game server stand-in started on a free
        /// port that game.example is mapped to; the port.
        /// </summary>
        internal static int StartGameServer()
        {
            StandInPlayer.Clear();
            StandInScenes.Clear();
            UnityHost.Scenes.Define();
            var port = FreePort();
            Server.Start(port);
            Settings.Hosts["game.example"] = "http://127.0.0.1:" + port;
            return port;
        }

        /// <summary>Undoes StartGameServer: the stand-in player and scenes cleared, the server stopped, game.example unmapped.</summary>
        internal static void StopGameServer()
        {
            EndSyncs();
            StandInPlayer.Clear();
            StandInScenes.Clear();
            Server.Stop();
            Settings.Hosts.TryRemove("game.example", out _);
        }

        /// <summary>
        /// Disposes the client system's running syncs, [:sync-conn op-id] in its db. A test's app is not the
        /// program's last: an event stream left open reconnects to the next test's server, with the token of the
        /// app then signed in, and its old system handles the events it gets.
        /// </summary>
        internal static void EndSyncs()
        {
            for (var s = RT.seq(DbKv(K("sync-conn"))); s != null; s = s.next())
                (RT.get(((IMapEntry)s.first()).val(), K("dispose-delegate")) as IFn)?.invoke();
        }

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        internal static object DbKv(params object[] keys) => ((IFn)App.CljSystem.Context.Get(Clj.Keyword("db-kv"))).applyTo(RT.seq(keys));

        internal static List<object> Listen(string ns, string name)
        {
            var seen = new List<object>();
            App.CljSystem.ListenEvent(Clj.Keyword(ns, name), (ctx, e) => seen.Add(e));
            return seen;
        }

        /// <summary>Runs frames, about as fast as real time, until done or 10 s.</summary>
        internal static void RunUntil(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(5);
                StandInPlayer.RunFrame(0.005f);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>Dispatches an event whose listener answers the :data-sync effect given.</summary>
        static void Sync(string effects)
        {
            var id = Clj.Keyword("event-id", "sync-" + Guid.NewGuid().ToString("N"));
            App.CljSystem.ListenEvent(id, (ctx, e) => Edn("{:data-sync " + effects + "}"));
            App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), id));
        }

        static void AssertEdn(string expected, object actual) =>
            Assert.True(Clj.Equiv(Edn(expected), actual), "got " + RT.printString(actual));

        [Fact]
        public void A_data_sync_effect_reaches_the_server_and_its_result_lands_in_the_db()
        {
            var queued = Listen("op-id", "start-multi-queue");
            Sync("[{:op-id :op-id/start-multi-queue :field-ids [\"big-two\"]}]");
            RunUntil(() => queued.Count == 1);
            AssertEdn("{:field-ids [\"big-two\"]}", RT.get(RT.get(queued[0], K("sync-data")), Symbol.intern("&?")));

            var answered = Listen("op-id", "in-games");
            Sync("[{:op-id :op-id/in-games}]");
            RunUntil(() => answered.Count == 1);
            var game = RT.seqToArray(RT.seq(DbKv(K("in-games")))).Single(g => Clj.Equiv("big-two", DbKv(K("game"), g, K("in-game"), K("field-id"))));
            var inGame = DbKv(K("game"), game, K("in-game"));
            AssertEdn("[\"player1\" \"robot-1\" \"robot-2\" \"robot-3\"]", RT.get(inGame, K("usernames")));
            AssertEdn("[:big-two \"https://game.example/api\"]", RT.vector(RT.get(inGame, K("game-type")), RT.get(inGame, K("server-url"))));

            // A refused request comes back as the op's event with the server's reason, kept by its handler.
            Sync("[{:op-id :op-id/start-multi-queue :field-ids [\"nowhere\"]}]");
            RunUntil(() => queued.Count == 2);
            AssertEdn("[false {:reason :invalid-field}]", RT.vector(RT.get(queued[1], K("sync-result")), RT.get(queued[1], K("sync-data"))));
            AssertEdn("{:reason :invalid-field}", DbKv(Clj.Keyword("invalid-op", "invalid-queue")));
        }

        [Fact]
        public void A_queued_game_arrives_by_events_and_the_users_moves_are_judged_by_the_server()
        {
            var events = Listen("op-id", "register-game-events");
            Sync("[{:op-id :op-id/start-multi-queue :field-ids [\"big-two-fixed\"]}]");
            object game = null;
            RunUntil(() => (game = events.Select(e => RT.get(RT.get(e, K("sync-data")), K("game-id")))
                .FirstOrDefault(g => Clj.Equiv("big-two-fixed", DbKv(K("game"), g, K("queue-succ"), K("field-id"))))) != null);
            // A matched game starts when its player is ready.
            Sync("[{:op-id :op-id/ready :game-id " + RT.printString(game) + " :server-url \"https://game.example/api\"}]");
            RunUntil(() => DbKv(K("game"), game, K("ops")) != null);
            var stages = events.Where(e => Clj.Equiv(game, RT.get(RT.get(e, K("sync-data")), K("game-id"))))
                .Select(e => RT.seqToArray(RT.keys(RT.get(e, K("sync-data")))).Single(k => k != K("game-id"))).ToList();
            Assert.Equal(new object[] { K("queue-succ"), K("game-start"), K("ops") }, stages.Take(3));
            var setup = RT.get(DbKv(K("game"), game, K("ops")), 0L);
            Assert.Equal(K("setup"), RT.get(setup, K("op")));

            var serverUrl = DbKv(K("game"), game, K("game-start"), K("server-url"));
            Sync("[{:op-id :op-id/game-latest :game-id " + RT.printString(game) + " :server-url " + RT.printString(serverUrl) + "}]");
            RunUntil(() => DbKv(K("game"), game, K("latest")) != null);
            var latest = DbKv(K("game"), game, K("latest"));
            var sn = RT.longCast(RT.get(latest, K("sn")));
            var state = RT.get(latest, K("state"));
            Assert.Equal(sn, RT.count(DbKv(K("game"), game, K("ops"))) - 1);
            Assert.Equal(0L, Game("-next-pos", state));

            var advanced = Listen("op-id", "advance-game");
            void Advance(object move) => App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("event-id", "advance-game"),
                K("game-id"), game, K("pos"), 0L, K("sn"), sn + 1, K("move"), move));

            // Seat 1's card is not the user's: the engine refuses it and nothing is logged.
            Advance(RT.map(K("pos"), 0L, K("cards"), RT.vector(RT.first(Game("-cards", state, 1L)))));
            RunUntil(() => advanced.Count == 1);
            Assert.False(RT.booleanCast(RT.get(advanced[0], K("sync-result"))));
            AssertEdn("{:reason :invalid-move :message \"The move breaks the rules: :not-have-cards\"}", RT.get(advanced[0], K("sync-data")));
            Assert.Null(RT.get(DbKv(K("game"), game, K("ops")), sn + 1));

            var move = RT.first(Game("-possible-moves", state, 0L)) ?? RT.map(K("pos"), 0L, K("cards"), PersistentVector.EMPTY);
            Advance(move);
            RunUntil(() => advanced.Count == 2);
            Assert.True(RT.booleanCast(RT.get(advanced[1], K("sync-result"))));
            var ops = DbKv(K("game"), game, K("ops"));
            AssertEdn("{:op :advance}", RT.dissoc(RT.get(ops, sn + 1), K("opts")));
            Assert.True(Clj.Equiv(RT.assoc(move, K("act"), K("play")), RT.get(RT.get(ops, sn + 1), K("opts"))));
            // The robots' replies follow the move, up to the user's next turn (the deal's op carries its state).
            var replayed = Enumerable.Range(1, RT.count(ops) - 1).Select(n => RT.get(RT.get(ops, (long)n), K("opts")))
                .Aggregate(RT.get(RT.get(setup, K("opts")), K("state")), (g, opts) => RT.get(opts, K("state")) ?? Game("-advance", g, opts));
            Assert.True(RT.count(ops) > sn + 2);
            Assert.True(RT.booleanCast(Game("-end?", replayed)) || Clj.Equiv(0L, Game("-next-pos", replayed)));
        }
    }
}
