using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using clojure.lang;
using Components.RankBoard;
using Components.ServerEvent;
using GameBase;
using GameServer;
using IntegratedClient.Tests.Accounts;
using Nornerio.ClojureTool;
using UniRx;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.ServerEvents
{
    // J35: the app's event stream (ServerEventCommNew), opened at the first login against the stand-in's app events
    // service, its events handed to the client system's basic-sse source; the comm settings it caches; the reopen
    // after a drop; the server-event queries (ServerEventComm).
    public sealed class J35ServerEventTests : IDisposable
    {
        static readonly string ConfigCache = CacheHelper.GetFullPath("_dynamic_config_comm_", "cache");
        readonly AccountsClient client;
        readonly int streamsBefore = Server.AppStreamsOpened;

        public J35ServerEventTests()
        {
            File.Delete(ConfigCache);
            client = new AccountsClient("listener");
        }

        public void Dispose()
        {
            client.Dispose();
            Server.EventQueries.Clear();
            Server.Accounts.Remove("listener");
        }

        static object Fields() => DbKv(Clj.Keyword("game-field-source"), "listener", Clj.Keyword("game-field"));

        [Fact]
        public void J35_an_event_the_server_pushes_reaches_the_client_system_and_a_dropped_stream_reopens()
        {
            RunUntil(() => Server.AppStreamsOpened > streamsBefore && File.Exists(ConfigCache));
            var opened = Server.AppStreamsOpened;
            Assert.True(Clj.Equiv(Clj.Read("{:event-protocol \"sse\"}"), Clj.Read(File.ReadAllText(ConfigCache))));
            var rankBoards = new List<RankBoardCtrler.PIPModel>();
            App.viewModelPubsub.Subscribe<RankBoardCtrler.PIPModel>(rankBoards.Add);

            Server.PushAppEvent("listener", "{:event/type :add-visible-fields :event/sync :sync :fields [{:field/id 7 :field/name \"seven\"}]" +
                                            " :event/when-received [{:hyperlink/type :hyperlink.type/rank-board :rank-id \"weekly\"}]}");
            RunUntil(() => Fields() != null && rankBoards.Count == 1);
            Assert.True(Clj.Equiv(Clj.Read("({:field/id 7 :field/name \"seven\"})"), Fields()));
            Assert.Equal("weekly", rankBoards[0].rankId);

            Server.DropAppEventStreams();
            RunUntil(() => Server.AppStreamsOpened > opened);
            Server.PushAppEvent("listener", "{:event/type :delete-visible-fields :event/sync :sync :field/ids [7]}");
            RunUntil(() => !RT.booleanCast(RT.seq(Fields())));
        }

        [Fact]
        public void The_event_queries_read_the_users_states_and_the_location_of_a_user_in_no_game_is_none()
        {
            StandInPlayer.RunFrame();
            Server.EventQueries[("team-task", "listener")] = "3/5";
            string teamTask = null;
            ServerEventComm.QueryTeamTask("listener").Subscribe(s => teamTask = s);
            RunUntil(() => teamTask != null);
            Assert.Equal("3/5", teamTask);

            Components.User.UserActivity activity = null;
            ServerEventComm.QueryUserLocation("listener").Subscribe(a => activity = a);
            RunUntil(() => activity != null);
            Assert.Equal(("listener", null), (activity.UserName, activity.Location));

            // A query of no user is refused before anything is sent.
            Assert.Throws<ArgumentException>(() => ServerEventComm.QueryExchangeTask(""));
        }
    }
}
