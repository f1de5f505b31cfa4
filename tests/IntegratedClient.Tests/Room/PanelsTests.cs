/*
 * Plays a joined big-two room to the panels that follow a hand and checks them against the game's
 * own state. The first test maps the on-screen scores through the context's seat table to the
 * game's final scores. It then presses the balance panel's exit button and follows the app back to
 * the home scene, where it checks the wallet on the info bar. The second test calls
 * MakeEffectAfterGameFinishPerform on hand-built contexts to see which callback runs and what
 * clearing effect comes back.
 */
using System;
using System.Linq;
using AppIntegrated.UIBridge;
using clojure.lang;
using Components;
using Nornerio.ClojureTool;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // The panels after a hand's end (GameUI's bridge views opened by the settlement's hyperlinks): the result,
    // the intro's balance state and the balance panel, whose buttons decide what follows the show.
    public sealed class PanelsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own room client
        /// and Dispose closes exactly that one.
        /// </summary>
        readonly RoomClient client = new RoomClient();

        public void Dispose() => client.Dispose();

        [Fact]
        public void A_big_two_hands_result_and_balance_show_and_the_exit_button_ends_the_show_without_a_next_game_and_returns_home()
        {
            var game = client.Join("room-big-two");
            RunUntil(() => Find("Room UI/Score_0").activeSelf);
            // Score_i is the i-th place on screen, not the seat; long.Parse fails the test if the
            // label holds anything but a number.
            var scores = Enumerable.Range(0, 4).Select(i => long.Parse(Text($"Room UI/Score_{i}/text"))).ToArray();
            var final = Game("-score", Ctx("showed-game-state")).Get(K("final")).CastEnumerable().Select(s => (long)s).ToArray();
            // Each entry is a pair read as view index to player index. For example, if view 2
            // holds player 0, then Score_2 must equal final[0], which is the check on the next
            // line.
            var seats = Ctx("game-player-view-indexes").CastEnumerable().ToDictionary(v => RT.intCast(RT.nth(v, 0)), v => RT.intCast(RT.nth(v, 1)));
            Assert.Equal(Enumerable.Range(0, 4).Select(v => final[seats[v]]), scores);
            // The rank text goes on the view with the highest score; on a tie, IndexOf takes the
            // first such view.
            Assert.Equal("第1名", Text($"Room UI/Rank_{Array.IndexOf(scores, scores.Max())}/text"));

            RunUntil(() => Find("Room UI/Balance").activeSelf);
            Assert.Equal("结算", Text("Room UI/GameIntro/text"));
            Assert.Equal(4, Text("Room UI/Balance/rowsText").Split('\n').Length);
            // Only the first row is checked: the win or lose word follows the sign of scores[0],
            // so a score of zero counts as a loss.
            Assert.StartsWith("seat 0 " + (scores[0] > 0 ? "胜" : "负") + " 得分 " + scores[0], Text("Room UI/Balance/rowsText"));

            Click("Room UI/Balance/returnBtn");
            RunUntil(() => client.HeardOf("game-flow", "game-show-finish").Any());
            // Thirty more frames, 1.5 s at 0.05 s each, give a next game time to start. After them
            // the exit flag must be cleared and the scene-ready event heard only once, so no next
            // game was joined.
            StandInFrames(30);
            Assert.Null(App.CljSystem.Context.Get(K("exit-game-clicked")));
            Assert.Single(client.HeardOf("game-flow", "game-joined-and-scene-ready"));
            Assert.Equal(game, client.HeardOf("game-flow", "game-show-finish").Last().Get(K("game-id")));
            // The exit returns the user home: the entrance list, and the info bar with the settled balance.
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            // One more frame after loading ends lets the home UI apply the new state before it is
            // read.
            StandInFrames(1);
            Assert.True(Find("Global UI/GameEntranceList/root/room-big-two").activeInHierarchy);
            Assert.Equal(GameServer.Server.Wallets["player1"].Wuxing.ToString(), Find("Global UI/MyInfo/wuxingText").GetComponent<UnityEngine.UI.Text>().text);
        }

        static void StandInFrames(int n)
        {
            for (var i = 0; i < n; i++) UnityEngine.StandInPlayer.RunFrame(0.05f);
        }

        [Fact]
        public void The_exit_click_wins_over_the_next_game_click_and_both_are_cleared_once_used()
        {
            // Taken records which callbacks ran, then the printed effect. For example, with both
            // flags set only "return" runs, because the exit click wins.
            string Taken(string context)
            {
                var taken = "";
                var effect = Clj.Read(context).MakeEffectAfterGameFinishPerform(() => taken += "return", () => taken += "next", () => taken += "finish");
                return taken + " " + RT.printString(effect);
            }

            // Both flags are cleared together, even when only the next-game flag was set. An empty
            // context runs finish and gives a nil effect.
            Assert.Equal("return {:db-tx [[:db/assoc :exit-game-clicked nil] [:db/assoc :fast-next-game-clicked nil]]}", Taken("{:exit-game-clicked true :fast-next-game-clicked true}"));
            Assert.Equal("next {:db-tx [[:db/assoc :exit-game-clicked nil] [:db/assoc :fast-next-game-clicked nil]]}", Taken("{:fast-next-game-clicked true}"));
            Assert.Equal("finish nil", Taken("{}"));
        }
    }
}
