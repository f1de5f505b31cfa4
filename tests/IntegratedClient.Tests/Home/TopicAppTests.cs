/*
 * Checks the out-card timing app by publishing game topics and capturing both of its outputs. The
 * test registers itself as an IReporter to record metric reports. It also replaces
 * RootTokenComm.Require with a handler that parses each request body as EDN and answers 200. The
 * constructor sets the user name the sent action carries, and Dispose restores the transport
 * before disposing the app. Publish runs one frame after each topic so the app has handled it
 * before the assertions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Components.Topic.Game;
using GameBase.Http;
using Nornerio.Bamboo.UniReport;
using Nornerio.CoreData.Games;
using Nornerio.Protocol.HTTP;
using Robertluo;
using Xunit;

namespace IntegratedClient.Tests.Home
{
    // The analytics topic apps AppController runs from the start: OutCardCounterApp times a card select to the
    // play that follows it in the same game and server, reports the delay and sends it to the event server.
    public sealed class TopicAppTests : IDisposable, IReporter
    {
        readonly HomeApp app = new HomeApp();
        readonly HttpRequire transport = RootTokenComm.Require;
        readonly List<(string metric, float value)> reports = new List<(string, float)>();
        readonly List<Edn> sent = new List<Edn>();

        public TopicAppTests()
        {
            App.database.CurrentUsername = "ann";
            App.uniReport.Register(this);
            // Every request body is read as UTF-8 EDN into sent and answered with an empty JSON
            // object, so nothing goes over the network.
            RootTokenComm.Require = request =>
            {
                sent.Add(Edn.Parse(Encoding.UTF8.GetString(request.Data)));
                return Task.FromResult<IHttpResponse>(new HttpResponse(200, Encoding.UTF8.GetBytes("{}")));
            };
        }

        public void Dispose()
        {
            RootTokenComm.Require = transport;
            app.Dispose();
        }

        /// <summary>
        /// A metric's hierarchy is joined with commas into one string, such as the counter name,
        /// the user-request flag, the game type and the server name.
        /// </summary>
        public void Report(IEnumerable<string> hierarchyMetric, float value) => reports.Add((string.Join(",", hierarchyMetric), value));
        public void Log(string log, Severity severity) { }
        public void UserFeedback(UserFeadback feadback) { }

        static readonly GameContext Live = new GameContext(ServerGameType.bigtwo, "新手区", false, false);

        static void Publish(object topic)
        {
            App.Topics.Publish(topic);
            HomeApp.Frames(1);
        }

        [Fact]
        public void The_out_card_counter_reports_a_select_to_play_delay()
        {
            Publish(new OutCardSelectTopic(Live, 1200));
            Publish(new UserReqOutCardTopic(Live, 1500));
            Assert.Equal(new[] { ("OutCardCounter,True,bigtwo,\\u65b0\\u624b\\u533a", 300f) }, reports);
            var action = Assert.Single(sent);
            // The sent action names the game type :big-two and carries the same 300 delay.
            Assert.Equal(Edn.Parse("{:type :action/out-card :user/name \"ann\" :game/type :big-two :server/name \"新手区\" :action/is-from-user true :action/delay 300}"), action);

            // The select is reported once: the play that follows the request is not.
            Publish(new OutCardTopic(Live, 1600));
            Assert.Single(reports);
        }

        [Fact]
        public void A_play_of_another_game_waits_and_a_replay_is_not_timed()
        {
            Publish(new OutCardSelectTopic(Live, 100));
            // A play in another server leaves the pending select open.
            Publish(new OutCardTopic(new GameContext(ServerGameType.bigtwo, "高手入门", false, false), 150));
            Assert.Empty(reports);
            Publish(new OutCardTopic(Live, 400));
            // The later play in the same server ends it: 400 minus 100 gives 300, with False
            // because OutCardTopic is not a user request.
            Assert.Equal(new[] { ("OutCardCounter,False,bigtwo,\\u65b0\\u624b\\u533a", 300f) }, reports);

            Publish(new OutCardSelectTopic(Live, 500));
            Publish(new OutCardSelectTopic(new GameContext(ServerGameType.bigtwo, "新手区", true, false), 600));
            Publish(new UserReqOutCardTopic(Live, 900));
            // Still one report: once a select arrives in the context whose third flag is true, the
            // request at 900 is not timed.
            Assert.Single(reports);
        }
    }
}
