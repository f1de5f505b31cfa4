/*
 * Drives the game flow through the app's Clojure system against the game server, using a signed-in
 * client. To join a game, a test dispatches a data-sync effect that queues at a field, then waits
 * until the joined game is the one shown. The constructor listens to the game-flow and game-move
 * events and appends each one to heard, which the tests inspect for presence, order and payload. A
 * game is finished by switching it to managed, after which the server plays it to the end. The
 * moves heard are then compared with the game's op log, read from the client database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using GameServer;
using IntegratedClient.Tests.DataSync;
using Nornerio.ClojureTool;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.GameFlow
{
    // The game flow of the client system from the program's start, against the game server stand-in:
    // the table events of a game the user queued for, as the room hears them.
    public sealed class GameFlowTests : IDisposable
    {
        readonly SignedInClient client = new SignedInClient();
        /// <summary>
        /// Holds events in arrival order for the whole test, across several joins, unless a test
        /// clears it.
        /// </summary>
        readonly List<object> heard = new List<object>();

        public GameFlowTests()
        {
            // Each id is split at "/" into keyword namespace and name; for example
            // "game-move/play" becomes namespace game-move, name play.
            foreach (var id in new[] { "game-flow/game-ready", "game-flow/game-joined-and-scene-ready", "game-flow/game-expired",
                         "game-flow/game-end", "game-flow/game-show-finish", "game-move/play" })
                App.CljSystem.ListenEvent(Clj.Keyword(id.Split('/')[0], id.Split('/')[1]), (ctx, e) => heard.Add(e));
        }

        public void Dispose() => client.Dispose();

        /// <summary>
        /// Reads the value kept under the design-namespace keyword in the system's context; it is
        /// null until the flow has set it.
        /// </summary>
        static object Ctx(string name) => App.CljSystem.Context.Get(Clj.Keyword("design", name));

        /// <summary>
        /// Applies a function of the game protocols namespace, looked up by name, to the given
        /// arguments.
        /// </summary>
        static object Game(string fn, params object[] args) => RT.var("norsavel.game-protocols.game", fn).applyTo(RT.seq(args));

        /// <summary>
        /// Gives the event id of every heard event, in arrival order, so tests can check both
        /// presence and order.
        /// </summary>
        List<Keyword> HeardIds() => heard.Select(e => (Keyword)e.Get(K("event-id"))).ToList();

        bool Heard(string ns, string name) => HeardIds().Contains(Clj.Keyword(ns, name));

        /// <summary>
        /// Registers a listener under a new event id, then dispatches an event with that id. The
        /// listener's returned map carries the given effect under :data-sync.
        /// </summary>
        static void Sync(string effect)
        {
            // A new Guid for each call means listeners from earlier calls never match this
            // dispatch.
            var id = Clj.Keyword("event-id", "sync-" + Guid.NewGuid().ToString("N"));
            App.CljSystem.ListenEvent(id, (ctx, e) => Clj.Read("{:data-sync [" + effect + "]}"));
            App.CljSystem.Dispatch(Clj.Map(K("event-id"), id));
        }

        /// <summary>Queues at the field and runs until its game is the shown one.</summary>
        string Join(string field)
        {
            // Queues at just this one field.
            Sync("{:op-id :op-id/start-multi-queue :field-ids [\"" + field + "\"]}");
            // Both conditions are needed: the joined-and-scene-ready event, and a shown game state
            // for the tests to read moves from.
            RunUntil(() => Heard("game-flow", "game-joined-and-scene-ready") && Ctx("showed-game-state") != null);
            return (string)Ctx("showing-game-id");
        }

        /// <summary>
        /// The effect sets managed to true for this game; from then on the server plays this seat
        /// as well.
        /// </summary>
        static void Managed(string game) =>
            Sync("{:op-id :op-id/managed :game-id \"" + game + "\" :managed true :server-url \"https://game.example/api\"}");

        [Fact]
        public void A_big_two_game_is_joined_played_by_its_moves_and_ended()
        {
            var game = Join("big-two-fixed");
            var ids = HeardIds();
            // game-ready must arrive before game-joined-and-scene-ready.
            Assert.True(ids.IndexOf(Clj.Keyword("game-flow", "game-ready")) < ids.IndexOf(Clj.Keyword("game-flow", "game-joined-and-scene-ready")));

            // This seat plays on its turn; the others' moves come from the server.
            RunUntil(() => Clj.Equiv(0L, Game("-next-pos", Ctx("showed-game-state"))));
            // Read on this seat's turn (seat 0 is next), so the first possible move is legal now.
            var state = Ctx("showed-game-state");
            var move = RT.assoc(RT.first(Game("-possible-moves", state, 0L)), K("act"), K("play"));
            // The move's sn follows the shown one; for example shown sn 5 means this move is sent
            // with 6.
            App.CljSystem.Dispatch(Clj.Map(K("event-id"), Clj.Keyword("event-id", "advance-game"),
                K("game-id"), game, K("pos"), 0L, K("sn"), RT.longCast(Ctx("showed-game-sn")) + 1, K("move"), move));
            // The dispatched move has been accepted once a heard event carries a move equal to it.
            RunUntil(() => heard.Any(e => Clj.Equiv(move, e.Get(K("move")))));

            Managed(game);
            RunUntil(() => Heard("game-flow", "game-end"));
            // The table heard every move of the log after the setup and the deal, in its order, and the end last.
            var ops = DbKv(K("game"), game, K("ops"));
            // Ops are keyed by sn; the range skips sn 0 and 1. With 10 ops it takes sn 2 to 9,
            // eight moves, and keeps each op's :opts.
            var logged = Enumerable.Range(2, RT.count(ops) - 2).Select(sn => RT.get(RT.get(ops, (long)sn), K("opts"))).ToList();
            // == compares references; the interned keywords make it a match on the event id.
            var played = heard.Where(e => e.Get(K("event-id")) == Clj.Keyword("game-move", "play")).Select(e => e.Get(K("move"))).ToList();
            Assert.True(Clj.Equiv(RT.vector(logged.ToArray()), RT.vector(played.ToArray())));
            Assert.Equal(Clj.Keyword("game-flow", "game-end"), HeardIds().Last());
        }

        [Fact]
        public void After_a_reconnect_the_moves_missed_are_synced()
        {
            var game = Join("big-two-fixed");
            // With the streams dropped, the play events for moves made meanwhile must still all
            // arrive before game-end.
            Server.DropStreams();
            Managed(game);
            RunUntil(() => Heard("game-flow", "game-end"));
            // The count equals the op log less its first two entries, so no missed move was lost
            // or heard twice.
            Assert.Equal(RT.count(DbKv(K("game"), game, K("ops"))) - 2, heard.Count(e => e.Get(K("event-id")) == Clj.Keyword("game-move", "play")));
        }

        [Fact]
        public void The_moves_that_came_while_the_room_scene_loaded_are_shown_once_it_has_loaded()
        {
            var game = Join("big-two-fixed");
            // With the room scene unloaded, the moves that come in are held rather than shown.
            App.CljSystem.Dispatch(Clj.Read("{:event-id :event-id/scene-unloaded :scene-name :scene-name/RoomScene}"));
            var synced = RT.count(DbKv(K("game"), game, K("ops")));
            // Managed, the player's seat is played by the server with the others', to the end; then its money changes come.
            Managed(game);
            // The op log must grow and at least one second must pass, giving the managed play time
            // to reach its end while the scene is down.
            var settled = DateTime.Now.AddSeconds(1);
            RunUntil(() => RT.count(DbKv(K("game"), game, K("ops"))) > synced && DateTime.Now > settled);
            // Still unloaded, so the end is not heard even though the server has played on.
            Assert.False(Heard("game-flow", "game-end"));

            // Loading the room scene with its game type lets the held moves and the end through.
            App.CljSystem.Dispatch(Clj.Read("{:event-id :event-id/scene-loaded :scene-name :scene-name/RoomScene :game-type :big-two}"));
            RunUntil(() => Heard("game-flow", "game-end"));
        }

        [Fact]
        public void A_game_the_server_no_longer_has_expires()
        {
            var game = Join("guandan");
            // The server forgets the game and the streams drop, so on reconnect the game is not
            // found.
            Server.Forget(game);
            Server.DropStreams();
            RunUntil(() => Heard("game-flow", "game-expired"));
            // Expiry also clears the shown game.
            Assert.Null(Ctx("showing-game-id"));
        }

        [Fact]
        public void The_settlement_show_runs_to_the_end_of_the_show_for_both_games()
        {
            foreach (var field in new[] { "big-two", "guandan" })
            {
                // Cleared per field, so the waits below cannot be met by events of the previous
                // game.
                heard.Clear();
                var game = Join(field);
                Managed(game);
                RunUntil(() => Heard("game-flow", "game-end"));
                // The room's view, at the end: the result show, then its balance.
                App.CljSystem.Dispatch(Clj.Map(K("event-id"), Clj.Keyword("view-event", "game-end")));
                RunUntil(() => Heard("game-flow", "game-show-finish"));
                Assert.Null(Ctx("showing-game-id"));
                // The last event heard is this game's show finish, not the previous field's.
                Assert.Equal(game, heard.Last().Get(K("game-id")));
            }
        }
    }
}
