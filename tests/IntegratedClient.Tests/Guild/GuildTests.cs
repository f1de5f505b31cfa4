/*
 * Runs the home scene's guild screens end to end through GuildWorld's helpers. Each test seeds
 * guilds and members in the guild service through Stand, then clicks and types into UI objects
 * found by path. It waits with RunUntil for a panel, a dialog question or a notice to appear.
 * Assertions check both the screen texts and the service's records (TeamOf, MembersOf,
 * Server.Wallets), so every UI step is checked against its effect on the server. Each test works
 * in its own GuildWorld, which is disposed when the test ends.
 */
using System;
using System.Linq;
using clojure.lang;
using Components.Team;
using Components.common;
using Consortia.View;
using GameServer;
using Nornerio.ClojureTool;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Guild.GuildWorld;
using Stand = GameServer.Guild;

namespace IntegratedClient.Tests.Guild
{
    // The guild: HomeScene's ConsortiaCtrler, opened by Home's guild button, over TeamComm and the Consortia
    // views, against the guild service of the game server stand-in.
    public class GuildTests : IDisposable
    {
        /// <summary>
        /// Paths of the four guild panels: the ranking shown to a user without a guild, the apply
        /// panel, the create panel and the guild overview.
        /// </summary>
        const string None = "Home UI/ConsortiaNone", Apply = "Home UI/ConsortiaApply", Create = "Home UI/ConsortiaCreate",
            Overview = "Home UI/Consortia";

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a fresh world, which
        /// Dispose releases.
        /// </summary>
        readonly GuildWorld world = new GuildWorld();

        public void Dispose() => world.Dispose();

        static void OpenGuild() => Click("Home UI/ConsortiaBtn");

        /// <summary>
        /// Reads the named text child of every active cloned row under the grid; inactive clones
        /// are skipped.
        /// </summary>
        static string[] Rows(string grid, string text) => Find(grid).GetComponentsInChildren<Transform>()
            .Where(t => t.name == "ItemPrefab(Clone)" && t.gameObject.activeSelf)
            .Select(t => t.Find(text).GetComponent<UnityEngine.UI.Text>().text).ToArray();

        /// <summary>The join requests the leader sees at the stand-in.</summary>
        static string Requests(string leader, string team) => Stand.Api(leader, Clj.Read("{:op/name :team/ask-join-team-list :ask-join/rows 10 :team/name \"" + team + "\"}")).Item2;

        [Fact]
        public void A_user_without_a_guild_sees_the_ranking_finds_a_guild_by_name_and_asks_to_join()
        {
            Stand.Add("Owls", "bob", "carol");
            Stand.Add("Larks", "dave");

            OpenGuild();
            RunUntil(() => Shown(None));
            // The ranking's order is not fixed, so both sides are sorted before comparing.
            Assert.Equal(new[] { "Owls", "Larks" }.OrderBy(n => n), Rows(None + "/SrollRect/Grid", "NameText").OrderBy(n => n));
            // The waiting overlay is gone once the ranking has loaded.
            Assert.False(Shown("Global UI/Waiting"));

            Type(None + "/SearchInput", "owls");
            Click(None + "/OnClickSearch");
            RunUntil(() => Shown(Apply));
            // The lower-case search finds "Owls"; the apply panel shows its leader, its two
            // members and today's date as its creation date.
            Assert.Equal(("Owls", "bob", "2", DateTime.Now.ToString("yyyy/MM/dd")),
                (Text(Apply + "/NameText"), Text(Apply + "/LeaderText"), Text(Apply + "/AmountText"), Text(Apply + "/CreateTimeText")));

            Type(Apply + "/ContentInput", "let me in");
            Click(Apply + "/OnClickApply");
            RunUntil(() => Question() == "申请成功！");
            Assert.False(Shown(Apply));
            // The request reaches the leader's list under the signed-in user's name, player1, with
            // the typed words.
            Assert.Contains("\"member-name\":\"player1\",\"content\":\"let me in\"", Requests("bob", "Owls"));
            // Asking to join does not make the user a member.
            Assert.Null(Stand.TeamOf(User));
        }

        [Fact]
        public void Creating_a_guild_charges_its_cost_shows_the_balance_in_the_info_bar_and_opens_its_overview_with_the_leaders_tools()
        {
            // The sample user's 8 coins, exchanged, cover the cost; the sign-in's answers of the balance come first.
            Idle(500);
            Click("Global UI/CoinToMoney/button/btn");
            // Waits until the exchange shows a balance of 1800 in the info bar.
            RunUntil(() => Text("Global UI/MyInfo/wuxingText") == "1800");
            OpenGuild();
            RunUntil(() => Shown(None));
            // Records the client's balance before creating, to check the charge below.
            var wuxing = App.database.UserData.UserInfo.wuxing;
            Click(None + "/OnClickCreate");
            RunUntil(() => Shown(Create));
            Assert.Equal("需要" + Stand.CreateCost, Text(Create + "/CostText"));

            Click(Create + "/OnClickAgree");
            // The padded, mixed-case name is stored trimmed and lower-cased as "owl nest".
            Type(Create + "/NameInput", " Owl Nest ");
            Type(Create + "/NoticeInput", "all welcome");
            Click(Create + "/OnClickConfirm");
            RunUntil(() => Shown(Overview));

            Assert.Equal("owl nest", Stand.TeamOf(User));
            Assert.False(Shown(None) || Shown(Create));
            Assert.Equal(("owl nest", User, "1", "all welcome"),
                (Text(Overview + "/ConsortiaNameText"), Text(Overview + "/LeaderNameText"), Text(Overview + "/AmountText"), Text(Overview + "/OutNoticeText")));
            Assert.True(Shown(Overview + "/CreateSuccessEffect"));
            // A leader sees the review and notice-edit tools but not the quit button.
            Assert.True(Shown(Overview + "/ReviewObj") && Shown(Overview + "/InNoticeModifyObj"));
            Assert.False(Shown(Overview + "/QuitObj"));
            // The client balance drops by exactly the cost: from the 1800 shown, 300 remain on the
            // server, on the client and in the info bar.
            Assert.Equal(wuxing - Stand.CreateCost, App.database.UserData.UserInfo.wuxing);
            Assert.Equal(300, Server.Wallets[User].Wuxing);
            Assert.Equal("300", Text("Global UI/MyInfo/wuxingText"));
        }

        [Fact]
        public void A_creation_the_wallet_cannot_pay_is_refused_with_the_services_words_and_charges_nothing()
        {
            OpenGuild();
            RunUntil(() => Shown(None));
            Click(None + "/OnClickCreate");
            RunUntil(() => Shown(Create));
            Click(Create + "/OnClickAgree");
            Type(Create + "/NameInput", "owls");
            Type(Create + "/NoticeInput", "hi");
            Click(Create + "/OnClickConfirm");
            RunUntil(() => Question() != null);
            Assert.Equal("悟性不足，创建公会需要" + Stand.CreateCost + "悟性", Question());
            Assert.True(Shown(Create));
            Assert.Null(Stand.TeamOf(User));
            // The default balance of 1000 is below the cost, and no side of the wallet changes.
            Assert.Equal((1000L, 1000L, "1000"), (Server.Wallets[User].Wuxing, App.database.UserData.UserInfo.wuxing, Text("Global UI/MyInfo/wuxingText")));
        }

        [Fact]
        public void The_guild_entry_of_homes_entrance_bar_opens_the_guild_as_the_guild_button_does()
        {
            Stand.Add("Owls", "bob", User);
            // Exactly one entrance bar item has the style "consortia".
            var entry = Find("Home UI/EntranceBar/root").GetComponentsInChildren<EntranceBarItemView>().Single(v => v.Style == "consortia");
            Assert.Equal("公会", entry.icon.GetComponentInChildren<UnityEngine.UI.Text>().text);
            entry.icon.btn.onClick.Invoke();
            RunUntil(() => Shown(Overview));
            Assert.Equal("Owls", Text(Overview + "/ConsortiaNameText"));
        }

        [Fact]
        public void A_member_quits_after_confirming_and_is_back_at_the_ranking()
        {
            Stand.Add("Owls", "bob", User);
            OpenGuild();
            RunUntil(() => Shown(Overview));
            Assert.True(Shown(Overview + "/QuitObj"));
            Assert.False(Shown(Overview + "/ReviewObj"));

            // The first quit is answered no: the user stays in the guild, checked after Idle lets
            // any request finish.
            Click(Overview + "/QuitObj/OnClickQuit");
            Assert.Equal("确定退出公会？", Question());
            Answer(false);
            Idle();
            Assert.Equal("Owls", Stand.TeamOf(User));

            Click(Overview + "/QuitObj/OnClickQuit");
            Answer(true);
            RunUntil(() => Shown(None));
            Assert.False(Shown(Overview));
            Assert.Null(Stand.TeamOf(User));
            // After quitting, the ranking lists the one guild again.
            Assert.Equal(new[] { "Owls" }, Rows(None + "/SrollRect/Grid", "NameText"));
        }

        [Fact]
        public void A_creation_needs_the_agreement_a_name_and_a_notice_and_a_name_of_at_most_12_where_a_wide_character_counts_2()
        {
            Stand.Add("taken", "bob");
            OpenGuild();
            RunUntil(() => Shown(None));
            // The wallet holds exactly the cost, so only the name checks can refuse the creation.
            Server.Wallets[User] = new Wallet { Wuxing = Stand.CreateCost };
            Click(None + "/OnClickCreate");
            RunUntil(() => Shown(Create));

            // Without the agreement the confirmation does nothing.
            Type(Create + "/NameInput", "owls");
            Type(Create + "/NoticeInput", "hi");
            // Without the agreement clicked, the confirmation raises no question at all.
            Click(Create + "/OnClickConfirm");
            Idle();
            Assert.Null(Question());

            Click(Create + "/OnClickAgree");
            Type(Create + "/NameInput", "");
            Click(Create + "/OnClickConfirm");
            Assert.Equal("公会名及公告内容不能为空", Question());
            Answer(true);

            // Four narrow characters plus five wide ones count 4 + 5×2 = 14, which is over 12.
            Type(Create + "/NameInput", "ab12公会名字好");
            Click(Create + "/OnClickConfirm");
            Assert.Equal("公会名须少于6个汉字或12个英文字母、数字", Question());
            Answer(true);
            Idle();
            Assert.Null(Stand.TeamOf(User));

            // A name the service has already is refused with the service's reason.
            Type(Create + "/NameInput", "Taken");
            Click(Create + "/OnClickConfirm");
            RunUntil(() => Question() != null);
            Assert.Equal("公会名已存在", Question());
            Answer(true);

            // Four narrow plus four wide characters count 4 + 4×2 = 12, which is allowed.
            Type(Create + "/NameInput", "ab12公会名字");
            Click(Create + "/OnClickConfirm");
            RunUntil(() => Shown(Overview));
            Assert.Equal("ab12公会名字", Stand.TeamOf(User));
        }

        [Fact]
        public void The_leader_admits_a_request_kicks_a_member_edits_the_notice_and_reads_the_log()
        {
            Stand.Add("Owls", User, "bob");
            // A second user asks to join through the service directly, so the overview's badge
            // shows 1.
            Stand.Api("carol", Clj.Read("{:op/name :team/ask-join-team :team/name \"Owls\" :team/content \"hi\"}"));
            OpenGuild();
            RunUntil(() => Shown(Overview));
            Assert.Equal("1", Text(Overview + "/ApplyBadge/ApplyAmountText"));

            const string review = Overview + "/ReviewApplyWindow";
            Click(Overview + "/ReviewObj/OnClickReview");
            RunUntil(() => Shown(review));
            Assert.Equal(new[] { "hi" }, Rows(review + "/SrollRect/Grid", "ApplyWordsText"));
            // Nothing selected, nothing is sent.
            Click(review + "/OnClickAgree");
            Idle();
            Assert.Null(Notice());
            Click(review + "/SrollRect/Grid/ItemPrefab(Clone)/OnClickSelect");
            Click(review + "/OnClickAgree");
            RunUntil(() => Notice() == "处理成功");
            // Dismisses the notice before the next checks.
            Ok();
            Assert.Equal(new[] { User, "bob", "carol" }, Stand.MembersOf("Owls"));
            // With no request left the window closes and the overview is fetched again.
            RunUntil(() => !Shown(review) && Text(Overview + "/AmountText") == "3");
            Assert.False(Shown(Overview + "/ApplyBadge"));

            const string members = Overview + "/ConsortiaMembersView";
            Click(Overview + "/OnClickMembers");
            RunUntil(() => Shown(members));
            // The leader is always the first row; the other members are compared sorted.
            Assert.Equal(new[] { User, "bob", "carol" }, Rows(members + "/SrollRect/Grid", "NameText").Take(1).Concat(Rows(members + "/SrollRect/Grid", "NameText").Skip(1).OrderBy(n => n)));
            Assert.False(Shown(members + "/SrollRect/Grid/ItemPrefab(Clone)/SelectObj"));
            // With nothing selected, only the greyed kick button shows.
            Assert.True(Shown(members + "/KickBtnGrayObj"));
            var bob = Find(members + "/SrollRect/Grid").GetComponentsInChildren<ConsortiaMemberItemView>().Single(v => v.transform.Find("NameText").GetComponent<UnityEngine.UI.Text>().text == "bob");
            // Selects the row of the member to kick by invoking its select button directly.
            bob.transform.Find("SelectObj/OnClickSelect").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Click(members + "/KickBtnBrightObj/OnClickKick");
            Answer(true);
            RunUntil(() => Notice() == "处理成功");
            Assert.Equal(new[] { User, "carol" }, Stand.MembersOf("Owls"));
            Assert.Equal(2, Rows(members + "/SrollRect/Grid", "NameText").Length);
            Click(members + "/OnClickReturn");
            RunUntil(() => !Shown(members) && Text(Overview + "/AmountText") == "2");

            const string notice = Overview + "/ModifyNoticeView";
            Click(Overview + "/InNoticeModifyObj/OnClickModifyInNotice");
            Assert.True(Shown(notice));
            // A notice made only of spaces is refused just as an empty one is.
            Type(notice + "/ContentInput", "  ");
            Click(notice + "/OnClickConfirm");
            Assert.Equal("内容不能为空", Question());
            Answer(true);
            Type(notice + "/ContentInput", "practice at nine");
            Click(notice + "/OnClickConfirm");
            RunUntil(() => !Shown(notice) && Text(Overview + "/InNoticeMarquee/Text") == "practice at nine");

            Click(Overview + "/OnClickLog");
            RunUntil(() => Shown(Overview + "/ConsortiaLogView"));
            var log = Text(Overview + "/ConsortiaLogView/ContentText");
            Assert.Contains("player1 修改了公告", log);
            Assert.Contains("bob 被会长清退", log);
            // The log lists the newest entry first, so the notice edit comes before the creation.
            Assert.True(log.IndexOf("修改了公告", StringComparison.Ordinal) < log.IndexOf("创建了公会", StringComparison.Ordinal));
        }

        [Fact]
        public void A_search_for_no_guild_a_refused_request_and_an_unreachable_service_are_told()
        {
            Stand.Add("Owls", "bob");
            OpenGuild();
            RunUntil(() => Shown(None));
            Type(None + "/SearchInput", "nobody");
            Click(None + "/OnClickSearch");
            RunUntil(() => Question() == "该公会不存在！");
            Answer(true);

            // The user has already asked to join with empty content, so applying again through the
            // UI is refused.
            Stand.Api(User, Clj.Read("{:op/name :team/ask-join-team :team/name \"Owls\" :team/content \"\"}"));
            Type(None + "/SearchInput", "Owls");
            Click(None + "/OnClickSearch");
            RunUntil(() => Shown(Apply));
            Click(Apply + "/OnClickApply");
            RunUntil(() => Question() == "已申请过该公会");
            Assert.True(Shown(Apply));

            // Removing the guild service's host from BestHTTP's settings makes the next guild
            // request fail.
            BestHTTP.Settings.Hosts.TryRemove("guild-service.example", out _);
            Click(Apply + "/OnClickClose");
            Click(None + "/OnClickReturn");
            OpenGuild();
            RunUntil(() => Notice() == "网络异常，请稍候再试");
            // Even after the failed request, the waiting overlay is cleared.
            Assert.False(Shown("Global UI/Waiting"));
        }
    }
}
