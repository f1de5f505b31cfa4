/*
 * Runs a signed-in AccountsClient against the in-process GameServer and drives the app's event
 * stream from end to end. Each stream test first waits until Server.AppStreamsOpened rises above
 * the count taken at construction. It then pushes EDN text with PushAppEvent and waits on what the
 * client shows: fields in db-kv, a rank-board model on the view-model pubsub, the task list UI,
 * client events sent back to the server, or open-hyperlink listeners. Dispose removes the account
 * and clears the server tables the tests fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using clojure.lang;
using Components.RankBoard;
using Components.TaskList;
using Components.ServerEvent;
using GameBase;
using GameServer;
using IntegratedClient.Tests.Accounts;
using Nornerio.ClojureTool;
using UniRx;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.ServerEvents
{
    // The app's event stream (ServerEventCommNew), opened at the first login against the stand-in's app events
    // service, its events handed to the client system's basic-sse source; the comm settings it caches; the reopen
    // after a drop; the server-event queries (ServerEventComm). The effects of its events taken by the app
    // and the report source (a legacy task progress, a report's receipt, an ensure event's hyperlinks).
    public sealed class ServerEventTests : IDisposable
    {
        /// <summary>
        /// Path of the cached comm settings. It is deleted in the constructor so that the file
        /// reappearing proves a fresh fetch.
        /// </summary>
        static readonly string ConfigCache = CacheHelper.GetFullPath("_dynamic_config_comm_", "cache");
        readonly AccountsClient client;
        /// <summary>
        /// Field initialisers run before the constructor body, so this count is taken before the
        /// client signs in. The tests wait for it to rise.
        /// </summary>
        readonly int streamsBefore = Server.AppStreamsOpened;

        public ServerEventTests()
        {
            File.Delete(ConfigCache);
            client = new AccountsClient("listener");
        }

        public void Dispose()
        {
            client.Dispose();
            Server.EventQueries.Clear();
            Server.Accounts.Remove("listener");
            Server.Props.Clear();
        }

        /// <summary>
        /// The result is null until the stream has delivered a field event for this user.
        /// </summary>
        static object Fields() => DbKv(Clj.Keyword("game-field-source"), "listener", Clj.Keyword("game-field"));

        [Fact]
        public void An_event_the_server_pushes_reaches_the_client_system_and_a_dropped_stream_reopens()
        {
            // Waits for both a new stream and the written settings cache before reading either.
            RunUntil(() => Server.AppStreamsOpened > streamsBefore && File.Exists(ConfigCache));
            var opened = Server.AppStreamsOpened;
            Assert.True(Clj.Equiv(Clj.Read("{:event-protocol \"sse\"}"), Clj.Read(File.ReadAllText(ConfigCache))));
            var rankBoards = new List<RankBoardCtrler.PIPModel>();
            App.viewModelPubsub.Subscribe<RankBoardCtrler.PIPModel>(rankBoards.Add);

            Server.PushAppEvent("listener", "{:event/type :add-visible-fields :event/sync :sync :fields [{:field/id 7 :field/name \"seven\"}]" +
                                            " :event/when-received [{:hyperlink/type :hyperlink.type/rank-board :rank-id \"weekly\"}]}");
            // Waits for both effects of the one event: the field write and a single rank-board
            // model opened by its hyperlink.
            RunUntil(() => Fields() != null && rankBoards.Count == 1);
            Assert.True(Clj.Equiv(Clj.Read("({:field/id 7 :field/name \"seven\"})"), Fields()));
            Assert.Equal("weekly", rankBoards[0].rankId);

            // After the drop the counter must rise again. The delete pushed on the new stream then
            // empties the fields: RT.seq of an empty list is null, so booleanCast gives false.
            Server.DropAppEventStreams();
            RunUntil(() => Server.AppStreamsOpened > opened);
            Server.PushAppEvent("listener", "{:event/type :delete-visible-fields :event/sync :sync :field/ids [7]}");
            RunUntil(() => !RT.booleanCast(RT.seq(Fields())));
        }

        [Fact]
        public void A_task_progress_the_server_pushes_is_counted_on_the_task_list_and_listed_in_its_window()
        {
            RunUntil(() => Server.AppStreamsOpened > streamsBefore);
            // A task event named by :event/app-name, with no :event/type; the unread count on the
            // entrance becomes 1.
            Server.PushAppEvent("listener", "{:event/app-name \"app.mini-games-duiju-task\" :task/prop-id \"p1\" :task/finished 1 :task/target 3" +
                                            " :task/progress-name \"对局\" :task/addition {:task/title \"打三局\"}}");
            RunUntil(() => Text("Global UI/TaskListEntrance/unreadTipText") == "1");
            Assert.True(Find("Global UI/TaskListEntrance/unreadTipGO").activeSelf);

            Click("Global UI/TaskListEntrance/listBtn/btn");
            RunUntil(() => Find("Global UI/TaskListWindow").activeSelf);
            // Single fails unless the window lists exactly one progress row.
            var row = Find("Global UI/TaskListWindow").GetComponentsInChildren<TaskProgressView>().Single().Model;
            // The title comes from :task/addition; finished and target come back as longs.
            Assert.Equal(("打三局", 1L, 3L), (row.Title, row.Finished, row.Target));
        }

        [Fact]
        public void The_receipt_of_a_report_event_the_server_pushes_reaches_its_client_events()
        {
            RunUntil(() => Server.AppStreamsOpened > streamsBefore);
            Server.PushAppEvent("listener", "{:event/type :news :event/sync :report :event/statistic-id 9 :event/from \"mail\"}");
            // The receipt goes back as a client event for this user. It keeps only the statistics
            // keys, dropping :event/type and :event/sync.
            RunUntil(() => Server.ClientEvents.Any(e => e.user == "listener"));
            Assert.True(Clj.Equiv(Clj.Read("{:type :action/receive-direct-event :event {:event/statistic-id 9 :event/from \"mail\"}}"),
                Server.ClientEvents.Single(e => e.user == "listener").evt));
        }

        [Fact]
        public void An_ensure_event_the_server_pushes_opens_its_hyperlinks_once_their_data_is_synced()
        {
            RunUntil(() => Server.AppStreamsOpened > streamsBefore);
            // The prop exists on the server before the push, so the ensure sync can fetch it.
            Server.Props["rose"] = (IPersistentMap)Clj.Read("{:seed/id \"rose\" :seed/name \"Rose\"}");
            var seedThere = new List<bool>();
            // Records, at each opening, whether the seed is already in the local database. True
            // shows that the hyperlink waited for the sync.
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "open-hyperlink"), (ctx, e) => seedThere.Add(App.database.Seeds.ContainsKey("rose")));
            Server.PushAppEvent("listener", "{:event/type :add-visible-fields :event/sync :ensure :fields [{:field/id 8}]" +
                                            " :event/when-received [{:hyperlink/type :hyperlink.type/prop-buy :seed-id \"rose\"}]}");
            RunUntil(() => seedThere.Count == 1);
            Assert.True(seedThere[0]);
            Assert.True(Clj.Equiv(Clj.Read("({:field/id 8})"), Fields()));
        }

        [Fact]
        public void The_event_queries_read_the_users_states_and_the_location_of_a_user_in_no_game_is_none()
        {
            StandInPlayer.RunFrame();
            // The server answers this user's team-task query with the preset text.
            Server.EventQueries[("team-task", "listener")] = "3/5";
            string teamTask = null;
            ServerEventComm.QueryTeamTask("listener").Subscribe(s => teamTask = s);
            RunUntil(() => teamTask != null);
            Assert.Equal("3/5", teamTask);

            Components.User.UserActivity activity = null;
            ServerEventComm.QueryUserLocation("listener").Subscribe(a => activity = a);
            RunUntil(() => activity != null);
            // A null location means the user is in no game.
            Assert.Equal(("listener", null), (activity.UserName, activity.Location));

            // A query of no user is refused before anything is sent.
            Assert.Throws<ArgumentException>(() => ServerEventComm.QueryExchangeTask(""));
        }
    }
}
