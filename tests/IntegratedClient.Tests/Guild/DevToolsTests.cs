using System;
using System.Linq;
using Common;
using Components;
using Components.Topic;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Guild.GuildWorld;

namespace IntegratedClient.Tests.Guild
{
    // The dev test tools of GlobalDefault: the kick-after-balance check (TestKickAfterBalance.StartTest), which
    // enters each legacy ranked game of the entrance's servers, hands it to the auto-player and waits to be sent
    // back to Home; and the player list's placement (TestPlayerList.OnClickTest).
    public class DevToolsTests : IDisposable
    {
        const string Tool = "Dev Tools/KickAfterBalance";

        readonly GuildWorld world = new GuildWorld();

        public void Dispose() => world.Dispose();

        static string Log() => Text(Tool + "/logView/Text");

        static bool Subscribed<T>() => App.Topics.GetAllHandler().Any(h => h.GetSupportTopics().Contains(typeof(T)));

        /// <summary>
        /// The check enters the ranked game's room, and waits for its game to start there and to end; the room of a
        /// legacy game (not in this build) tells both by the app's topics, which the test publishes in its place.
        /// Sent back to Home before the wait is over, the game counts as kicked.
        /// </summary>
        [Fact]
        public void The_kick_after_balance_check_enters_each_ranked_game_and_passes_the_one_that_sends_the_player_home()
        {
            world.ServeTheHall(("ranked-1", "Type23ch"));
            Click(Tool + "/StartTest");
            Assert.Equal("test Type23ch begin.", Log());
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading);

            _ = App.Topics.Publish(new StartServerGameTopic());
            RunUntil(Subscribed<EndServerGameTopic>, 0.1f);
            AppController.Instance.ExitHallToHome();
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            _ = App.Topics.Publish(new EndServerGameTopic());
            RunUntil(() => Log().Contains("[result]Type23ch:Kicked"), 0.1f);
            Assert.Equal(new[] { "test Type23ch begin.", "waiting for kick [360 sec.]", "test Type23ch finish, result: Kicked",
                "[result] 1 passed, 0 failed.", "[result]Type23ch:Kicked" }, Log().Split('\n'));
        }

        [Fact]
        public void The_check_runs_only_in_Home_tests_none_but_the_ranked_games_and_takes_its_wait_in_bounds()
        {
            world.ServeTheHall();
            _ = App.SceneLoader.LoadScene(SceneType.RoomScene);
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading);
            Click(Tool + "/StartTest");
            Assert.Equal("登录到首页后进行测试！", Log());

            AppController.Instance.ExitHallToHome();
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            Click(Tool + "/StartTest");
            Assert.Equal("[result] 0 passed, 0 failed.", Log());

            Type(Tool + "/WaitingInput", "5");
            Assert.Equal("10", Text(Tool + "/WaitingInput"));
            Type(Tool + "/WaitingInput", "5000");
            Assert.Equal("1200", Text(Tool + "/WaitingInput"));
        }

        [Fact]
        public void The_player_list_opens_at_the_top_left_of_the_root_canvas()
        {
            Click("Dev Tools/PlayerList/OnClickTest");
            var panel = Find("Dev Tools/prefab(Clone)").GetComponent<RectTransform>();
            Assert.Equal((Vector2.up, Vector2.up, Vector2.up, new Vector2(150, -100)),
                (panel.anchorMin, panel.anchorMax, panel.pivot, panel.anchoredPosition));
        }
    }
}
