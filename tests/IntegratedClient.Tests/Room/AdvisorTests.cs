using System;
using System.Linq;
using clojure.lang;
using Common;
using ChinesePokerAI;
using Nornerio.ClojureTool;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.Room
{
    // The rules: the :design/* game fns the room reads, over Big Two's plays and Guandan's moves alike, and the
    // move advisor the room's turns rest on (hints, what picked cards make, what no move takes, the wild card).
    public sealed class AdvisorTests : IDisposable
    {
        public AdvisorTests()
        {
            StandInPlayer.Clear();
            new GameObject("AppController").AddComponent<AppController>();
        }

        public void Dispose() => StandInPlayer.Clear();

        static Keyword K(string name) => Keyword.intern(null, name);

        static object Edn(string text) => Clj.Read(text);

        static object Game(string fn, params object[] args) => RT.var("norsavel.game-protocols.game", fn).applyTo(RT.seq(args));

        static object Design(string fn, params object[] args) => ((IFn)App.CljSystem.Context.Get(Clj.Keyword("design", fn))).applyTo(RT.seq(args));

        static object Step(object game) => Game("-advance", game, Game("-robot-move", game, RT.first(RT.first(RT.seq(Game("-next-acts", game)))), null));

        /// <summary>A card of the hand of each suit and num, e.g. "s3" (a spade 3), "h2".</summary>
        static object[] Cards(object hand, params string[] suitNums) => suitNums.Select(sn => hand.CastEnumerable()
            .First(c => K(sn.Substring(0, 1)).Equals(c.Get(K("suit"))) && K(sn.Substring(1)).Equals(c.Get(K("num"))))).ToArray();

        static string Types(object combis) => RT.printString(combis);

        /// <summary>Shows the game in the client system, as the game flow does for the room's advisor.</summary>
        static void Show(object game)
        {
            var id = Clj.Keyword("event-id", "show-" + Guid.NewGuid().ToString("N"));
            App.CljSystem.ListenEvent(id, (ctx, e) => Clj.Map(K("db-tx"), RT.vector(RT.vector(Clj.Keyword("db", "assoc"),
                Clj.Keyword("nornerio.integrated-client.design.game.game-flow", "showed-game"), Clj.Map(K("sn"), 0L, K("state"), game)))));
            App.CljSystem.Dispatch(Clj.Map(K("event-id"), id));
        }

        [Fact]
        public void Big_two_plays_read_as_moves_of_combination_types_and_are_instantiated_by_their_cards_in_any_order()
        {
            var game = Game("setup-game", Edn("{:type :big-two :rules {:nb-players 4 :shuffle? false}}"));
            var pos = Game("-next-pos", game);
            var moves = Design("f-possible-moves", game, pos).CastEnumerable().ToArray();
            Assert.All(moves, m => Assert.Equal(K("play"), m.Get(K("act"))));
            Assert.All(moves, m => Assert.NotNull(m.Get(K("combi-type")).Get(K("combi-type")).CastKeyword()));
            var several = moves.First(m => RT.count(m.Get(K("cards"))) > 1);
            var cards = several.Get(K("cards")).CastEnumerable().Reverse().ToArray();
            Assert.True(Clj.Equiv(RT.vector(several), Design("f-instantiate-moves", game, RT.vector(moves), cards)));
            Assert.True(Clj.Equiv(RT.vector(several.Get(K("combi-type"))), Design("f-card-combis", game, cards)));
            Assert.Equal((long)cards.Length, several.Get(K("combi-type")).Get(K("cards-count")));

            var hand = Game("-cards", game, pos).CastEnumerable().ToArray();
            var noCombination = new[] { hand.First(), hand.Last() };
            Assert.Empty(Design("f-instantiate-moves", game, RT.vector(moves), noCombination).CastEnumerable());
            Assert.Equal("[:unplayable]", Types(Design("f-card-combi-types", game, noCombination)));
            // From the cards alone every play they make, as if the table were empty: a single of each card.
            Assert.Equal(hand.Length, Design("f-moves-from", game, hand).CastEnumerable().Count(m => K("single").Equals(m.Get(K("combi-type")).Get(K("combi-type")))));

            // After a play the next seat may pass: a move of no cards.
            var next = Game("-advance", game, Game("-robot-move", game, pos, null));
            var pass = Design("f-possible-moves", next, Game("-next-pos", next)).CastEnumerable().Single(m => RT.count(m.Get(K("cards"))) == 0);
            Assert.Equal("{:combi-type :pass}", RT.printString(pass.Get(K("combi-type"))));
        }

        [Fact]
        public void The_advisor_hints_each_move_in_turn_takes_the_wild_card_for_a_missing_card_and_greys_the_cards_no_move_takes()
        {
            // Level 2: the heart 2 is wild. Seat 0 leads with one 3 and the heart 2, pairs of spades 4 to ace, and c4 c5 c6.
            var game = Step(Step(Game("setup-game", Edn("{:type :gd :rules {:shuffle? true :assign-str-cards {0 \"s3 h2 s4 s4 s5 s5 s6 s6 s7 s7 s8 s8" +
                " s9 s9 st st sj sj sq sq sk sk sa sa c4 c5 c6\"}}}"))));
            Assert.True(Clj.Equiv(Edn("{0 [:play]}"), Game("-next-acts", game)));
            Show(game);
            var hand = Design("f-hand-cards", game, 0L).CastEnumerable().ToArray();
            var moves = Design("f-possible-moves", game, 0L);
            var wild = new CardCondition { Num = TUCardNo.uc2, Suit = K("h") };
            var advisor = new NewGameCardAdvisor(moves, hand).WithRareCardCond(wild);
            Assert.True(advisor.CanSelect);
            Assert.False(advisor.CanPass);

            var first = advisor.GetAdvise();
            var second = advisor.GetAdvise();
            Assert.Single(first);
            Assert.False(Clj.Equiv(RT.vector(first), RT.vector(second)));
            var hints = Enumerable.Range(0, 200).Select(_ => RT.vector(advisor.GetAdvise())).ToList();
            Assert.Contains(hints, h => Clj.Equiv(h, RT.vector(first)));

            // s3 and the wild heart 2 make a pair, and so does a pair of threes hinted with the wild card.
            Assert.True(advisor.IsValidToOut(Cards(hand, "s3", "h2")));
            Assert.NotEmpty(advisor.GetSelectedMoves(Cards(hand, "h2", "s3")));
            Assert.False(advisor.IsValidToOut(Cards(hand, "s3", "s9")));
            Assert.Empty(advisor.GetSelectedMoves(Cards(hand, "s3", "s9")));
            Assert.Contains(hints, h => Clj.Equiv(h, RT.vector(Cards(hand, "s3", "h2"))) || Clj.Equiv(h, RT.vector(Cards(hand, "h2", "s3"))));
            // Without the wild card the hints make no pair of the three and the heart 2.
            var plain = new NewGameCardAdvisor(moves, hand);
            Assert.DoesNotContain(Enumerable.Range(0, 200).Select(_ => plain.GetAdvise()),
                h => h.Length == 2 && h.Any(c => K("3").Equals(c.Get(K("num")))) && h.Any(c => K("h").Equals(c.Get(K("suit"))) && K("2").Equals(c.Get(K("num")))));

            // Following a pair, a card whose num no move takes (a bigger pair, a bomb ...) is greyed, the wild card never.
            var led = Game("-advance", game, Clj.Map(K("pos"), 0L, K("act"), K("play"), K("cards"), RT.vector(Cards(hand, "s3", "h2")),
                K("combi-type"), Edn("{:combi-type :pair}")));
            var follower = RT.first(RT.first(RT.seq(Game("-next-acts", led))));
            var followerHand = Design("f-hand-cards", led, follower).CastEnumerable().ToArray();
            Show(led);
            var following = new NewGameCardAdvisor(Design("f-possible-moves", led, follower), followerHand).WithRareCardCond(wild);
            Assert.True(following.CanPass);
            var grey = following.GetCannotOutCards();
            var pairs = Design("f-possible-moves", led, follower).CastEnumerable().Where(m => !K("pass").Equals(m.Get(K("combi-type")).Get(K("combi-type"))))
                .SelectMany(m => m.Get(K("cards-cond")).Get(K("nums")).CastEnumerable()).ToHashSet();
            Assert.All(followerHand, c => Assert.Equal(!pairs.Contains(c.Get(K("num"))) && !(K("h").Equals(c.Get(K("suit"))) && K("2").Equals(c.Get(K("num")))), grey.Contains(c)));
        }
    }
}
