using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Common;
using Components;
using Components.GameEntrance;
using GameServer;
using Nornerio.Bamboo.PubSub;
using Nornerio.ClojureTool;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The game entrance and the queue: the entrance list of the user's fields (the design of
    // nornerio.integrated-client.design.game.entrance over the server's game-server list), a field's click queueing at
    // the game server's multi queue, the start / queue button cancelling it, the fields of a room's own server queueing
    // through the room's controller (:effect/game-server-action), and the MultiChat hall left out of the games.
    public sealed class EntranceTests : IDisposable
    {
        readonly HomeClient client = new HomeClient();

        public void Dispose()
        {
            // These removals run before the client is disposed and are harmless when a test never
            // added the key.
            Server.Fields.Remove("big-two-pair");
            Server.Entrances.Remove("big-two-pair");
            Server.Fields.Remove("legacy-hall");
            Server.Fields.Remove("hall");
            client.Dispose();
        }

        /// <summary>
        /// Parses the expected EDN and compares it with Clj.Equiv, so key order and vector-or-list
        /// form do not matter; the message prints the actual value.
        /// </summary>
        static void AssertEdn(string expected, object actual) =>
            Assert.True(Clj.Equiv(Clj.Read(expected), actual), "got " + RT.printString(actual));

        /// <summary>Asks the server for the user's game servers and fields again.</summary>
        static void SyncFields()
        {
            // The listener starts before the request goes out, so a fast reply to fields-by-types
            // cannot be missed.
            var synced = Listen("op-id", "fields-by-types");
            // A fresh event id on each call keeps a second SyncFields in the same test from
            // reusing the first call's handler.
            var id = Clj.Keyword("event-id", "sync-" + Guid.NewGuid().ToString("N"));
            // The handler returns only a :data-sync effect, asking for the game-server-list op
            // again.
            App.CljSystem.ListenEvent(id, (ctx, e) => Clj.Read("{:data-sync [{:op-id :op-id/game-server-list}]}"));
            StandInPlayer.RunFrame(0.005f);
            App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), id));
            // Returns once the fields-by-types reply has arrived, so callers can read the new
            // fields straight away.
            RunUntil(() => synced.Count > 0);
        }

        /// <summary>
        /// Looked up on each use, because the Global UI object is found anew after scene loads.
        /// </summary>
        static StartOrQueueView QueueButton => Find("Global UI/StartOrQueue").GetComponent<StartOrQueueView>();

        [Fact]
        public void A_field_of_the_entrance_list_queues_and_the_game_found_opens_in_the_room()
        {
            Assert.True(Find("Global UI/GameEntranceList").activeSelf);
            Assert.Equal("锄大地 新手区", Text("Global UI/GameEntranceList/root/big-two/text"));
            Assert.Equal("掼蛋 新手区", Text("Global UI/GameEntranceList/root/guandan/text"));
            // The keys of safe-game-server are game types: here big-two and gd, one per default
            // field.
            AssertEdn("#{:big-two :gd}", RT.var("clojure.core", "set").invoke(RT.keys(Design("safe-game-server"))));
            Assert.Equal(4L, ((IFn)Design("f-player-count")).invoke(Keyword.intern("big-two")));
            Assert.Equal("掼蛋", ((IFn)Design("f-game-name-in-circle")).invoke(Keyword.intern("gd")));

            Click("Global UI/GameEntranceList/root/big-two/btn");
            // The default big-two field gets a game at once, so the test waits for the room scene
            // to finish loading and for a game id to be showing.
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading && Design("showing-game-id") != null);
            AssertEdn("[\"big-two\"]", Design("queue-on-going"));
            // A game found straight away never enters the global queue, even though queue-on-going
            // names the field.
            Assert.Equal(false, Design("in-global-queue?"));
            AssertEdn("{:field/id \"big-two\" :field/name \"新手区\"}",
                RT.var("clojure.core", "select-keys").invoke(Design("last-queue-field"), Clj.Read("[:field/id :field/name]")));
            // The room's game has started: the list and the button keep out of the way.
            StandInPlayer.RunFrame(0.005f);
            Assert.False(Find("Global UI/GameEntranceList").activeSelf);
            Assert.Equal(StartOrQueueView.Mode.Hide, QueueButton.Shown.mode);
        }

        [Fact]
        public void A_queue_that_waits_for_players_is_cancelled_with_the_queue_button()
        {
            // A second big-two field, with a bet of 2 and 2 players, that does not find a game at
            // once and so waits in the queue.
            Server.Fields["big-two-pair"] = new Field { GameType = Keyword.intern("big-two"), Rules = "{:nb-players 4}" };
            Server.Entrances["big-two-pair"] = new GameServer.Entrance { Name = "双人区", BetCount = 2, Players = 2 };
            SyncFields();
            // The list is rebuilt after the sync, so the test waits until the new field's row
            // exists.
            RunUntil(() => Find("Global UI/GameEntranceList/root/big-two-pair") != null);
            // The fields are listed by game, from the lowest bet up.
            var root = Find("Global UI/GameEntranceList/root").transform;
            var listed = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).name).ToList();
            // With bets 1 and 2, both big-two rows come before guandan, and the lower bet comes
            // first.
            Assert.True(listed.IndexOf("big-two") < listed.IndexOf("big-two-pair") && listed.IndexOf("big-two-pair") < listed.IndexOf("guandan"));

            var queued = Listen("op-id", "start-multi-queue");
            Click("Global UI/GameEntranceList/root/big-two-pair/btn");
            RunUntil(() => queued.Count == 1);
            // One more frame lets the design take in the queue reply before its values are read.
            StandInPlayer.RunFrame(0.005f);
            Assert.Equal(true, Design("in-global-queue?"));
            Assert.Equal(1L, Design("global-queue-length"));
            // While waiting, the client stays on the home; the button switches to queue mode and
            // the list hides.
            Assert.Equal(SceneType.Home, App.SceneLoader.NowSceneName);
            Assert.Equal(StartOrQueueView.Mode.Queue, QueueButton.Shown.mode);
            Assert.False(Find("Global UI/GameEntranceList").activeSelf);

            var stopped = Listen("op-id", "stop-multi-queue");
            // The same button that shows the queue sends stop-multi-queue.
            Click("Global UI/StartOrQueue/button/btn");
            RunUntil(() => stopped.Count == 1);
            StandInPlayer.RunFrame(0.005f);
            Assert.Equal(false, Design("in-global-queue?"));
            Assert.Equal(StartOrQueueView.Mode.Hide, QueueButton.Shown.mode);
            Assert.True(Find("Global UI/GameEntranceList").activeSelf);
            // The queue's field stays the one the start button queues at again.
            AssertEdn("[\"big-two-pair\"]", Design("queue-on-going"));
        }

        [Fact]
        public void The_multichat_hall_is_the_guild_chats_server_and_not_offered_as_a_game()
        {
            Server.ServeHall();
            SyncFields();
            // The hall is still stored under the MultiChat server type, so other code can find it
            // there.
            Assert.NotNull(RT.get(RT.get(Design("safe-game-server"), Keyword.intern("MultiChat")), "hall"));
            // Only the two game types remain in the entrance model's entrances, in this order.
            AssertEdn("[:big-two :gd]", RT.var("clojure.core", "mapv").invoke(Keyword.intern("game-type"), RT.get(Design("entrance-model"), Keyword.intern("entrances"))));
            StandInPlayer.RunFrame(0.005f);
            Assert.Null(Find("Global UI/GameEntranceList/root/hall"));
        }

        /// <summary>
        /// A room controller that records each ReqQueueToCurrentServer argument, with true for
        /// joining and false for leaving, instead of calling a server.
        /// </summary>
        sealed class ServerRoom : RoomControllerAdapterBase
        {
            public readonly List<bool> Requests = new List<bool>();

            public ServerRoom(IPub pub) : base(pub) { }

            public override void ReqQueueToCurrentServer(bool isQueue) => Requests.Add(isQueue);
        }

        [Fact]
        public void A_field_of_a_room_server_queues_through_the_rooms_controller()
        {
            // A field whose type is hall, which the entrance sends through the room's own server
            // and not through the multi queue.
            Server.Fields["legacy-hall"] = new Field { GameType = Keyword.intern("hall"), Rules = "{}" };
            SyncFields();
            ServerRoom room = null;
            // The builder is replaced before the load, so the room scene's controller is a
            // ServerRoom, and room is set when it is built.
            App.controllerHub.SetBuilder(SceneType.RoomScene, () => room = new ServerRoom(App.viewModelPubsub));
            App.SceneLoader.LoadScene(SceneType.RoomScene);
            RunUntil(() => room != null && !App.SceneLoader.IsLoading);

            var multiQueued = Listen("op-id", "start-multi-queue");
            GameEntranceCtrler.ContinueQueue();
            // Calling ContinueQueue before any room-server field has been queued makes no request
            // to the room.
            Assert.Empty(room.Requests);
            // A game-queue hyperlink naming the hall field reaches the room controller as one join
            // request.
            AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read("{:hyperlink/type :hyperlink.type/game-queue :field-ids [\"legacy-hall\"]}"));
            Assert.Equal(new[] { true }, room.Requests);
            // Out of the global queue, the closer leaves the room server's queue.
            GameEntranceCtrler.CancelQueue("test");
            Assert.Equal(new[] { true, false }, room.Requests);
            StandInPlayer.RunFrame(0.005f);
            // After a frame, no start-multi-queue op has been sent, so the hall field never
            // reached the multi queue.
            Assert.Empty(multiQueued);
        }
    }
}
