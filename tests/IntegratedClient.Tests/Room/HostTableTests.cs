using System;
using System.Collections.Generic;
using System.Linq;
using Components;
using Nornerio.Bamboo.UniReport;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Room
{
    // At a table of the game server stand-in: the players' stored items, synced as the game starts, draw the
    // table's host (the stand-in's robots hold a host room), whose room takes the taps on it through WorldInputManager.
    public sealed class HostTableTests : IDisposable, IReporter
    {
        readonly RoomClient client = new RoomClient();
        readonly List<string> reports = new List<string>();

        public HostTableTests() => App.uniReport.Register(this);

        public void Dispose() => client.Dispose();

        public void Report(IEnumerable<string> hierarchyMetric, float value) => reports.Add(string.Join(",", hierarchyMetric));
        public void Log(string log, Severity severity) { }
        public void UserFeedback(UserFeadback feadback) { }

        static void Tap(float x, float y)
        {
            Input.Press(new Vector3(x, y));
            StandInPlayer.RunFrame(0.05f);
            Input.Release();
            RoomClient.Frames(0.1f);
        }

        [Fact]
        public void The_tables_host_is_drawn_from_the_players_stored_items_and_its_room_takes_a_tap()
        {
            client.Join("guandan");
            RunUntil(() => App.database.CurrentHostUserName?.StartsWith("robot-") == true);
            var host = App.database.UserInfos[App.database.CurrentHostUserName].UserInfo;
            Assert.Equal("host-room", host.items.Single().Seed.type);

            Tap(100, 100);
            Assert.Empty(reports.Where(r => r.StartsWith("hostRoomTap")));
            Tap(960, 540);
            Assert.Equal(new[] { "hostRoomTap,HostDecoration,effectiveTap" }, reports.Where(r => r.StartsWith("hostRoomTap")));
        }
    }
}
