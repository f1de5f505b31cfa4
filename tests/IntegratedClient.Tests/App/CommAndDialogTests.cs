using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using clojure.lang;
using Common;
using Components;
using Components.Team;
using Components.UI;
using GameBase.Http;
using IntegratedClient.Tests.Home;
using Nornerio.ClojureTool;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.Home.HomeApp;

namespace IntegratedClient.Tests.AppStart
{
    // The framework the app's parts share, through the parts that use it: the guild client posting EDN pulls as
    // the signed-in user and reading JSON replies, the dialogs of GlobalDefault, and the recycling list.
    public class CommAndDialogTests : IDisposable
    {
        readonly List<IHttpRequest> requests = new List<IHttpRequest>();
        (int status, string body) reply = (200, "{}");

        readonly HomeApp app = new HomeApp();

        public CommAndDialogTests()
        {
            // The guild server: each request is answered with the reply set, as a network answers, later.
            RootTokenComm.Require = request =>
            {
                requests.Add(request);
                var (status, body) = reply;
                return Task.Run<IHttpResponse>(() => new HttpResponse(status, Encoding.UTF8.GetBytes(body)));
            };
        }

        public void Dispose()
        {
            RootTokenComm.Require = null;
            app.Dispose();
        }

        /// <summary>Keeps the user's token in the client system as a sign-in does (without the data syncs a sign-in
        /// starts).</summary>
        static void KeepToken(string username)
        {
            App.CljSystem.ListenEvent(Clj.Keyword("test", "signed-in"), (ctx, e) =>
                Clj.Read("{:db-tx [[:db/assoc :token {:username \"" + username + "\" :oauth \"token-of-" + username + "\"}]]}"));
            App.CljSystem.Dispatch(Clj.Read("{:event-id :test/signed-in}"));
        }

        static (T value, Exception error) Await<T>(IObservable<T> source)
        {
            T value = default;
            Exception error = null;
            var done = false;
            source.Subscribe(v => value = v, e => { error = e; done = true; }, () => done = true);
            var waited = System.Diagnostics.Stopwatch.StartNew();
            while (!done && waited.Elapsed < TimeSpan.FromSeconds(5))
            {
                Frames(1);
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done);
            return (value, error);
        }

        [Fact]
        public void The_guild_client_posts_its_pull_with_the_users_token_and_reads_the_JSON_reply_by_bind_names()
        {
            KeepToken("ann");
            reply = (200, "{\"team/team-info\": {\"team-name\": \"Owls\", \"level\": 3, \"disabled?\": true, \"create-date\": 1700000000000}," +
                          " \"team/need-pretige\": 7, \"team/team-member-list\": [{\"member-name\": \"ann\", \"rights\": [1, 2]}]}");
            var (team, error) = Await(TeamComm.GetTeamInfo(""));
            Assert.Null(error);
            Assert.Equal(("Owls", 3, true, 1700000000000L, 7), (team.TeamInfo.TeamName, team.TeamInfo.Level, team.TeamInfo.Disabled, team.TeamInfo.CreateDate, team.NeedPretige));
            Assert.Equal(new[] { 1, 2 }, team.TeamMemberList.Single().Rights);
            // A lookup of one's own guild remembers its name.
            Assert.Equal("Owls", TeamComm.SelfTeamName);

            var request = Assert.Single(requests);
            Assert.Equal((new Uri("https://guild-service.example/api/"), HttpMethod.Post), (request.Uri, request.Method));
            Assert.Contains(new KeyValuePair<string, string>("Authorization", "Bearer token-of-ann"), request.Headers);
            Assert.Contains(new KeyValuePair<string, string>("Content-Type", "application/edn"), request.Headers);
            Assert.True(Clj.Equiv(Clj.Read("{:team-member/start-page 0 :team-member/rows 0 :team-logs/start-page 0 :team-logs/rows 0" +
                                           " :op/name :team/team-info :op/pull [:team/team-info :team/need-pretige]}"),
                Clj.Read(Encoding.UTF8.GetString(request.Data))));

            // A named guild goes as :team/name.
            Await(TeamComm.GetTeamMemberList("Owls", 50));
            Assert.True(Clj.Equiv(Clj.Read("{:team-member/start-page 0 :team-member/rows 50 :team-logs/start-page 0 :team-logs/rows 0" +
                                           " :team/name \"Owls\" :op/name :team/team-info :op/pull [:team/team-member-list]}"),
                Clj.Read(Encoding.UTF8.GetString(requests[1].Data))));
        }

        [Fact]
        public void A_failed_reply_ends_in_the_error_an_unreadable_one_gives_null_and_no_transport_fails()
        {
            reply = (500, "oops");
            Assert.IsType<ResponseValidationFailedException>(Await(TeamComm.AskJoinTeam("Owls", "hi")).error);

            reply = (200, "not json");
            var (resp, error) = Await(TeamComm.AskJoinTeam("Owls", "hi"));
            Assert.Null(error);
            Assert.Null(resp);
            Assert.Null(AskJoinTeamList.Parse("[1, 2"));
            Assert.Equal(("ann", 5L), AskJoinTeamList.Parse("{\"team/ask-join-team-list\": [{\"member-name\": \"ann\", \"ask-join-time\": 5}]}")
                .AskJoinList.Select(a => (a.MemberName, a.AskJoinTime)).Single());

            RootTokenComm.Require = null;
            Assert.IsType<InvalidOperationException>(Await(TeamComm.AskJoinTeam("Owls", "hi")).error);
        }

        [Fact]
        public void The_confirmation_box_answers_with_the_button_clicked_and_a_later_question_replaces_the_shown_one()
        {
            var box = StandInPlayer.Roots.Single(r => r.name == "Global UI").transform.Find("ConfirmationBox");
            var answers = new List<(bool, object)>();
            ConfirmationBox.ShowMessage("first?", (yes, data) => answers.Add((yes, data)), ConfirmationBoxButtons.YesNo, "one").Wait();
            ConfirmationBox.ShowMessage("leave?", (yes, data) => answers.Add((yes, data)), ConfirmationBoxButtons.YesNo, "two",
                ButtonLayoutType.OKButtonOnLeft).Wait();
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal("leave?", box.Find("messageText").GetComponent<Text>().text);
            Assert.Equal(0, box.Find("yesButton").GetSiblingIndex());
            box.Find("noButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new[] { (false, (object)"two") }, answers);
            Assert.False(box.gameObject.activeSelf);

            ConfirmationBox.ShowMessage("done", null, ConfirmationBoxButtons.Yes).Wait();
            Assert.False(box.Find("noButton").gameObject.activeSelf);
            box.Find("yesButton").GetComponent<Button>().onClick.Invoke();
            Assert.Single(answers);
        }

        [Fact]
        public void The_recycling_list_shows_the_rows_in_sight_with_its_few_views()
        {
            var scroll = new GameObject("Scroll", typeof(RectTransform)).AddComponent<ScrollRect>();
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(100, 200);
            var content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
            content.SetParent(scroll.transform, false);
            content.anchorMin = content.anchorMax = content.pivot = new Vector2(0, 1);
            content.sizeDelta = new Vector2(100, 0);
            scroll.content = content;
            var list = new TrickScrollList<Text, string>();
            list.Init(scroll, () => new GameObject("Row", typeof(RectTransform)).AddComponent<Text>(), (view, model) => view.text = model, new Vector2(100, 50), 5);

            list.RefreshData(Enumerable.Range(0, 20).Select(i => "row " + i).ToList(), true);
            Assert.Equal(1000, content.rect.height);
            var rows = content.GetComponentsInChildren<Text>();
            Assert.Equal(new[] { "row 0", "row 1", "row 2", "row 3", "row 4" }, rows.Select(r => r.text));

            scroll.verticalNormalizedPosition = 0.5f;
            Assert.Equal(new[] { "row 8", "row 9", "row 10", "row 11", "row 12" }, content.GetComponentsInChildren<Text>().Select(r => r.text));
            Assert.Equal(-400, ((RectTransform)rows[0].transform).anchoredPosition.y);

            list.RefreshData(new List<string> { "only" }, true);
            Assert.Equal(new[] { "only" }, content.GetComponentsInChildren<Text>().Select(r => r.text));
            list.RefreshData(null, true);
            Assert.Empty(content.GetComponentsInChildren<Text>());
        }
    }
}
