using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using clojure.lang;
using GameServer;
using Nornerio.Bamboo.UniReport;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // At a table of the game server stand-in: the room tells the player's turn to pick cards and the play, which
    // OutCardCounterApp reports as the player's delay and sends to the stand-in's client events.
    public sealed class OutCardTests : IDisposable, IReporter
    {
        readonly RoomClient client = new RoomClient();
        /// <summary>
        /// Each report is kept as its metric path joined by commas, together with its value.
        /// </summary>
        readonly List<(string metric, float value)> reports = new List<(string, float)>();

        public OutCardTests()
        {
            foreach (var (host, prefix) in Server.AccountHosts) Settings.Hosts[host] = Settings.Hosts["game.example"] + prefix;
            App.uniReport.Register(this);
        }

        public void Dispose()
        {
            foreach (var host in Server.AccountHosts.Keys) Settings.Hosts.TryRemove(host, out _);
            client.Dispose();
        }

        /// <summary>
        /// Report adds a row such as ("OutCardCounter,True,gd,guandan-tribute", delay).
        /// </summary>
        public void Report(IEnumerable<string> hierarchyMetric, float value) => reports.Add((string.Join(",", hierarchyMetric), value));
        public void Log(string log, Severity severity) { }
        public void UserFeedback(UserFeadback feadback) { }

        /// <summary>
        /// The last client event whose :type is :action/out-card, or null if there is none.
        /// </summary>
        static object OutCardEvent() => Server.ClientEvents.Select(e => e.evt)
            .LastOrDefault(e => Keyword.intern("action", "out-card").Equals(RT.get(e, K("type"))));

        [Fact]
        public void The_players_delay_from_the_turn_to_the_play_is_reported_and_sent()
        {
            // Captured first, so that waiting for a different object detects a newly sent event.
            var before = OutCardEvent();
            client.Join("guandan-tribute");
            RunUntil(Mine);
            // Nothing is reported before the player acts.
            Assert.Empty(reports.Where(r => r.metric.StartsWith("OutCardCounter")));
            Frames(0.2f);
            Click("Room UI/CardSelect/passBtn");
            var (metric, delay) = reports.Single(r => r.metric.StartsWith("OutCardCounter"));
            Assert.Equal("OutCardCounter,True,gd,guandan-tribute", metric);
            // The 0.2 s wait before passing sets the lower bound of the delay window.
            Assert.InRange(delay, 200, 300);

            RunUntil(() => OutCardEvent() != before);
            var sent = OutCardEvent();
            // The sent event carries the player's name, the game type, and :action/is-from-user
            // true.
            Assert.Equal("player1", RT.get(sent, Keyword.intern("user", "name")));
            Assert.Equal(K("gd"), RT.get(sent, Keyword.intern("game", "type")));
            Assert.Equal(true, RT.get(sent, Keyword.intern("action", "is-from-user")));
        }
    }
}
