using System;
using System.Linq;
using clojure.lang;
using Common;
using Components.Card;
using Nornerio.ClojureTool;
using PokerGames.BT.Script;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // Hands played in the room (Common's controllers, the card layer, the advisor), from the program's start,
    // against the game server stand-in, by clicking the room's views as the host does.
    public sealed class RoomTests : IDisposable
    {
        readonly RoomClient client = new RoomClient();

        public void Dispose() => client.Dispose();

        object[] Plays(long pos) => client.HeardOf("game-move", "play").Select(e => e.Get(K("move"))).Where(m => Clj.Equiv(pos, m.Get(K("pos")))).ToArray();

        static string[] Ids(object cards) => cards.CastEnumerable().Select(CardId).OrderBy(s => s).ToArray();

        static CardObject[] Hand() => Area("Hand_0").Select(id => Find("Table/Cards/Hand_0/" + id).GetComponent<CardObject>()).ToArray();

        /// <summary>Plays the player's turn by the room's buttons: the hint's cards, else a pass.</summary>
        void PlayTurn()
        {
            var played = Plays(0).Length;
            Click("Room UI/CardSelect/hintBtn");
            Click(Hand().Any(c => c.Selected) ? "Room UI/CardSelect/playBtn" : "Room UI/CardSelect/passBtn");
            RunUntil(() => Plays(0).Length > played);
        }

        bool Ended() => client.HeardOf("game-flow", "game-end").Any();

        [Fact]
        public void A_guandan_hand_is_played_from_the_room_to_its_end_and_the_next_game_starts()
        {
            var first = client.Join("guandan-tribute");
            // The level declared, the hand dealt to the player's seat, the tribute paid and repaid by the robots.
            RunUntil(() => Area("Hand_0").Length == 27);
            Assert.Equal(Ids(Game("-cards", Ctx("showed-game-state"), RT.mapUniqueKeys(K("type"), K("hand"), K("pos"), 0L))), Area("Hand_0").OrderBy(s => s));
            Assert.StartsWith("级牌 5 我方 5* 对方 3", Text("Room UI/DeclareLevel/text"));
            RunUntil(() => client.HeardOf("game-move", "repay-tribute").Any());

            // Seat 3 paid the tribute and leads; the player, next, has the turn's countdown and passes.
            RunUntil(Mine);
            Assert.StartsWith("seat 0 ", Text("Room UI/Countdown/text"));
            Assert.True(Find("Room UI/CardSelect/passBtn").activeSelf);
            Click("Room UI/CardSelect/passBtn");
            RunUntil(() => Plays(0).Length == 1);
            Assert.Empty(Plays(0)[0].Get(K("cards")).CastEnumerable());

            // Cards that make no move are refused by the view and sent nowhere; the hint's cards are played.
            RunUntil(Mine);
            var low = Hand().OrderBy(c => c.Value % 100).First();
            var high = Hand().Last(c => c.Value % 100 != low.Value % 100 && c.Value % 100 < 15 && c.Value % 100 != 5);
            Click("Table/Cards/Hand_0/" + low.name);
            Click("Table/Cards/Hand_0/" + high.name);
            Click("Room UI/CardSelect/playBtn");
            Assert.Equal("所选的牌不能出", Text("Room UI/CardSelect/tipText"));
            Assert.True(Mine());
            Assert.Single(Plays(0));
            Click("Room UI/CardSelect/hintBtn");
            var hinted = Hand().Where(c => c.Selected).Select(c => c.name).OrderBy(s => s).ToArray();
            Assert.NotEmpty(hinted);
            Click("Room UI/CardSelect/playBtn");
            RunUntil(() => Plays(0).Length == 2);
            Assert.Equal(hinted, Ids(Plays(0)[1].Get(K("cards"))));

            // The others' moves come from the server; the player plays each turn by the hints, to the end.
            while (!Ended())
            {
                RunUntil(() => Mine() || Ended());
                if (Mine()) PlayTurn();
            }
            Assert.True(client.HeardOf("game-move", "play").Count() > Plays(0).Length);

            // The settlement's money reaches the player's balance; the balance's next-game button queues the next game.
            RunUntil(() => Find("Room UI/Balance").activeSelf);
            var score = (long)Game("-score", Ctx("showed-game-state")).Get(K("final")).CastEnumerable().First();
            var change = Ctx("showing-game").Get(K("game-money-change")).Get(K("game-finish")).CastEnumerable().Last()
                .Get(K("users-change")).CastEnumerable().First(c => App.database.CurrentUsername.Equals(c.Get(K("username"))));
            Assert.Equal((long)change.Get(K("before-balance")) + score, App.database.UserInfo.wuxing);
            Click("Room UI/Balance/nextGameBtn");
            RunUntil(() => client.HeardOf("game-flow", "game-joined-and-scene-ready").Count() >= 2 && !Equals(first, Ctx("showing-game-id")));
            RunUntil(() => Area("Hand_0").Length == 27);
        }

        [Fact]
        public void A_big_two_hand_is_dealt_and_played_from_the_room_by_its_buttons_to_its_scores_and_ranks()
        {
            client.Join("big-two-hand");
            RunUntil(() => Area("Hand_0").Length == 13);
            Assert.Equal(Ids(Game("-cards", Ctx("showed-game-state"), 0L)), Area("Hand_0").OrderBy(s => s));

            // The player picks the cards of a move by clicking them and plays them.
            RunUntil(Mine);
            var picked = Game("-possible-moves", Ctx("showed-game-state"), 0L).CastEnumerable().Select(m => Ids(m.Get(K("cards")))).First(c => c.Length > 0);
            foreach (var id in picked) Click("Table/Cards/Hand_0/" + id);
            Click("Room UI/CardSelect/playBtn");
            RunUntil(() => Plays(0).Length == 1 && Area("Hand_0").Length == 13 - picked.Length);
            Assert.Equal(picked, Ids(Plays(0)[0].Get(K("cards"))));

            // Then each turn by the hint, or a pass where it has none, to the end and its scores and ranks.
            while (!Ended())
            {
                RunUntil(() => Mine() || Ended());
                if (Mine()) PlayTurn();
            }
            Assert.Contains(Plays(0), m => !m.Get(K("cards")).CastEnumerable().Any());
            RunUntil(() => Find("Room UI/Rank_0").activeSelf);
            var final = Game("-score", Ctx("showed-game-state")).Get(K("final")).CastEnumerable().Select(s => (long)s).ToArray();
            Assert.Equal(final[0], long.Parse(Text("Room UI/Score_0/text")));
            Assert.Equal($"第{1 + final.Count(s => s > final[0])}名", Text("Room UI/Rank_0/text"));
        }

        [Fact]
        public void A_seat_whose_countdown_ran_out_shows_the_managed_mark_whose_cancel_hands_the_turns_back()
        {
            client.Join("room-big-two");
            // The player lets the turn's countdown run out: the server plays the seat from then on, and the room marks it.
            RunUntil(() => Find("Room UI/DelegatePlaying").activeSelf);
            Click("Room UI/DelegatePlaying/cancelBtn");
            // The cancel hands the turns back: the mark goes, and the player's next turn is the player's own move.
            RunUntil(() => !Find("Room UI/DelegatePlaying").activeSelf && Mine());
            var answered = client.HeardOf("op-id", "advance-game").Count();
            PlayTurn();
            RunUntil(() => client.HeardOf("op-id", "advance-game").Count() > answered);
            Assert.True(RT.booleanCast(client.HeardOf("op-id", "advance-game").Last().Get(K("sync-result"))));
        }
    }
}
