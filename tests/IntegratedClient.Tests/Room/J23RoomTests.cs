using System;
using System.Linq;
using clojure.lang;
using Nornerio.ClojureTool;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // J23: hands of Big Two and Guandan played in the room (Common's controllers, the card layer, the advisor), from
    // the program's start, against the game server stand-in, by clicking the room's views.
    public sealed class J23RoomTests : IDisposable
    {
        readonly RoomClient client = new RoomClient();

        public void Dispose() => client.Dispose();

        System.Collections.Generic.List<string> links;
        object[] Plays(long pos) => client.HeardOf("game-move", "play").Select(e => e.Get(K("move"))).Where(m => Clj.Equiv(pos, m.Get(K("pos")))).ToArray();

        static string[] Ids(object cards) => cards.CastEnumerable().Select(CardId).OrderBy(s => s).ToArray();

        /// <summary>Plays the player's turn by the room's buttons: the hint's cards, else a pass.</summary>
        void PlayTurn()
        {
            var played = Plays(0).Length;
            Click("Room UI/CardSelect/hintBtn");
            if (Area("Hand_0").Any(id => Find("Table/Cards/Hand_0/" + id).GetComponent<Components.Card.CardObject>().Selected))
                Click("Room UI/CardSelect/playBtn");
            else
                Click("Room UI/CardSelect/passBtn");
            RunUntil(() => Plays(0).Length > played);
        }

        [Fact]
        public void J23_a_guandan_hand_is_played_from_the_room_to_its_end_and_the_next_game_starts()
        {
            links = new System.Collections.Generic.List<string>();
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "open-hyperlink"), (ctx, e) => links.Add(RT.printString(e.Get(K("hyperlink")).Get(Clj.Keyword("hyperlink", "type"))) + " " + RT.printString(e.Get(K("hyperlink")).Get(K("bridge-view-id")))));
            App.CljSystem.ListenEvent(Clj.Keyword("view-event", "game-end"), (ctx, e) => links.Add("VIEW GAME END"));
            App.CljSystem.ListenEvent(Clj.Keyword("game-flow", "game-finish-balance"), (ctx, e) => links.Add("FINISH BALANCE"));
            App.CljSystem.ListenEvent(Clj.Keyword("view-event", "game-finish-balance"), (ctx, e) => links.Add("VIEW FINISH BALANCE"));
            App.viewModelPubsub.Subscribe<Common.GameModel.QueueActionModel>(m => links.Add("QA"));
            var first = client.Join("guandan-tribute");
            // The level declared and the tribute paid by the robots' seats, the player's hand dealt to its seat.
            RunUntil(() => Area("Hand_0").Length == 27);
            Assert.Equal(Ids(Game("-cards", Ctx("showed-game-state"), RT.mapUniqueKeys(K("type"), K("hand"), K("pos"), 0L))), Area("Hand_0").OrderBy(s => s));
            Assert.StartsWith("级牌 5 我方 5 对方 3", Text("Room UI/DeclareLevel/text"));
            RunUntil(() => client.HeardOf("game-move", "repay-tribute").Any());

            // Seat 3 pays and leads; the player, next, passes.
            RunUntil(Mine);
            Assert.True(Find("Room UI/CardSelect/passBtn").activeSelf);
            Click("Room UI/CardSelect/passBtn");
            RunUntil(() => Plays(0).Length == 1);
            Assert.Empty(Plays(0)[0].Get(K("cards")).CastEnumerable());

            // A pick no move makes is refused by the view and sent nowhere; a pick of a hint is played.
            RunUntil(Mine);
            var hand = Area("Hand_0").Select(id => Find("Table/Cards/Hand_0/" + id).GetComponent<Components.Card.CardObject>()).ToArray();
            var low = hand.OrderBy(c => c.Value % 100).First();
            var high = hand.OrderBy(c => c.Value % 100).Last(c => c.Value % 100 != low.Value % 100 && c.Value % 100 < 15);
            Click("Table/Cards/Hand_0/" + low.name);
            Click("Table/Cards/Hand_0/" + high.name);
            Click("Room UI/CardSelect/playBtn");
            Assert.Equal("所选的牌不能出", Text("Room UI/CardSelect/tipText"));
            Assert.True(Mine());
            PlayTurn();
            var played = Plays(0).Last();
            if (RT.count(played.Get(K("cards"))) > 0)
                RunUntil(() => Ids(played.Get(K("cards"))).All(Area("Out_0").Contains) || !Area("Out_0").Any());

            // The robots' moves come from the server; the player plays each turn by the hints to the end.
            RunUntil(() => Mine() || client.HeardOf("game-flow", "game-end").Any());
            while (!client.HeardOf("game-flow", "game-end").Any())
            {
                if (Mine()) PlayTurn();
                try { RunUntil(() => Mine() || client.HeardOf("game-flow", "game-end").Any()); }
                catch { System.Console.WriteLine("DIAG acts " + RT.printString(Game("-next-acts", Ctx("showed-game-state"))) + " sel " + TurnShown + " last " + string.Join("\n", client.Heard.Skip(client.Heard.Count - 6).Select(RT.printString))); throw; }
            }
            Assert.True(client.HeardOf("game-move", "play").Count() > Plays(0).Length);

            // The balance shows after the result; its next-game button queues the next game at the field.
            try { RunUntil(() => Find("Room UI/Balance").activeSelf); } catch { try { System.Console.WriteLine("H " + RT.printString(((IFn)RT.var("nornerio.integrated-client.design.game.game-flow", "on-view-game-finish-balance").getRawRoot()).invoke(App.CljSystem.Context, null))); } catch (Exception ex) { System.Console.WriteLine("HEX " + ex); } System.Console.WriteLine("DIAG " + string.Join(" | ", links) + " ends " + client.HeardOf("game-flow", "game-end").Count()); throw; }
            Click("Room UI/Balance/nextGameBtn");
            try { RunUntil(() => client.HeardOf("game-flow", "game-joined-and-scene-ready").Count() >= 2 && !Equals(first, Ctx("showing-game-id"))); }
            catch { System.Console.WriteLine("DIAG2 " + string.Join(" | ", links) + " showing " + Ctx("showing-game-id") + " q " + RT.printString(Ctx("queue-on-going")) + " ingames " + RT.printString(DbKv(K("in-games"))) + " invalidq " + RT.printString(DbKv(Clj.Keyword("invalid-op", "invalid-queue"))) + " last " + string.Join(" || ", client.Heard.Skip(client.Heard.Count - 4).Select(e => RT.printString(e.Get(K("event-id")))))); throw; }
            Assert.NotEqual(first, Ctx("showing-game-id"));
        }
    }
}
