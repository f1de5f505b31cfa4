/*
 * Drives the Guandan engine through Clojure interop: setup maps and expected values are read from
 * EDN text, and engine functions are resolved by namespace and name and applied to their
 * arguments. The helpers build a game with rigged hands and step it with robot moves until a
 * wanted act is next. They also pick cards out of a hand by a suit-and-number string and read the
 * reason keyword from a rejected move's ex-data. The tests cover a whole hand to its result,
 * combination typing and ranking, move checks, tribute payment, repayment and refusal, and
 * double-down scoring. Advancing returns a new game value, so a test can keep an earlier value and
 * try several rejected moves against it.
 */
using System;
using System.Linq;
using clojure.lang;
using Common;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.Guandan
{
    // The Guandan engine (nornerio.gd and its rulesets, combination, core and score namespaces) as
    // the program loads it: the start requires nornerio.gd-api, which adds :gd to setup-game.
    public class GuandanTests
    {
        /// <summary>
        /// Creates an AppController on a new GameObject once for the class, and only when
        /// HasInstance is false, so a second AppController is never added.
        /// </summary>
        static GuandanTests()
        {
            if (!AppController.HasInstance) new GameObject("AppController").AddComponent<AppController>();
        }

        /// <summary>
        /// Interned keywords with the same name are the same instance, which is why the tests
        /// compare them with reference equality (== on object, Assert.Same).
        /// </summary>
        static Keyword K(string name) => Keyword.intern(null, name);

        /// <summary>
        /// Lets the tests write expected maps, sets and vectors as EDN literals and compare them
        /// with Util.equiv.
        /// </summary>
        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// Resolves the var each time it is called and applies it to the arguments as a seq.
        /// </summary>
        static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));

        static object Game(string fn, params object[] args) => Call("norsavel.game-protocols.game", fn, args);

        /// <summary>
        /// The rules text is spliced into the EDN map unescaped, so it must itself be a valid EDN
        /// map literal.
        /// </summary>
        static object Setup(string rules) => Game("setup-game", Edn("{:type :gd :rules " + rules + "}"));

        static object State(object game) => RT.get(game, K("state"));

        /// <summary>
        /// Builds {:type :hand :pos pos} and asks -cards for that seat's cards.
        /// </summary>
        static object Hand(object game, long pos) => Game("-cards", game, RT.mapUniqueKeys(K("type"), K("hand"), K("pos"), pos));

        static object NextActs(object game) => Game("-next-acts", game);

        /// <summary>
        /// -next-acts maps a seat to its act vector, for example {0 [:play]}, and the key of the
        /// first entry is the seat to move. Table acts such as :deal and :declare-level sit under
        /// seat 100, as the assertions show.
        /// </summary>
        static object NextPos(object game) => RT.first(RT.first(RT.seq(NextActs(game))));

        // The robot's move for the seat whose turn it is, advanced.
        static object Step(object game) => Game("-advance", game, Game("-robot-move", game, NextPos(game), null));

        /// <summary>
        /// Compares only the first act of the first entry and stops before that act is taken,
        /// returning the game unchanged if the act is already next. The loop has no step bound.
        /// </summary>
        static object StepTo(object game, string act)
        {
            while (RT.get(RT.first(RT.vals(NextActs(game))), 0) != (object)K(act)) game = Step(game);
            return game;
        }

        /// <summary>
        /// The first character is the suit and the rest is the number, so "dk" matches :suit :d
        /// :num :k. First throws when the cards hold no such card.
        /// </summary>
        static object Card(object cards, string suitNum) =>
            RT.seqToArray(RT.seq(cards)).First(c => RT.get(c, K("suit")) == (object)K(suitNum.Substring(0, 1)) && RT.get(c, K("num")) == (object)K(suitNum.Substring(1)));

        static object PlayMove(long pos, string combiType, params object[] cards) =>
            RT.mapUniqueKeys(K("pos"), pos, K("act"), K("play"), K("cards"), RT.vector(cards), K("combi-type"), RT.mapUniqueKeys(K("combi-type"), K(combiType)));

        /// <summary>
        /// Fails the test unless advance throws, then returns :reason from the exception's ex-data.
        /// </summary>
        static object Rejection(Action advance) => RT.get(RT.var("clojure.core", "ex-data").invoke(Assert.ThrowsAny<Exception>(advance)), K("reason"));

        [Fact]
        public void A_rigged_hand_runs_from_the_start_to_its_result()
        {
            // Seat 0 gets two :r cards among its assigned ones and seat 3 gets three aces;
            // shuffling fills the rest of each hand.
            var game = Setup("{:shuffle? true :fast-robot? true :assign-str-cards {0 \"jr jr jb jb h2 s3\" 3 \"sa ha ca\"}}");
            // Only the assigned :r cards are in seat 0's hand, and seat 3's hand is still filled
            // to 27 cards.
            Assert.Equal(2, RT.seqToArray(RT.seq(Hand(game, 0))).Count(c => RT.get(c, K("num")) == (object)K("r")));
            Assert.Equal(27, RT.count(Hand(game, 3)));
            // Before seat 0 leads, the table first declares the level and then deals.
            Assert.True(Util.equiv(Edn("{100 [:declare-level]}"), NextActs(game)));

            var declared = Step(game);
            Assert.True(Util.equiv(Edn("{100 [:deal]}"), NextActs(declared)));
            var dealt = Step(declared);
            Assert.True(Util.equiv(Edn("{0 [:play]}"), NextActs(dealt)));

            game = dealt;
            int steps = 0;
            while (!RT.booleanCast(Game("-end?", game)) && steps++ < 1000) game = Step(game);
            Assert.True(RT.booleanCast(Game("-end?", game)));

            var result = Call("nornerio.gd", "-game-result", State(game));
            // Seats 0 and 2 take first and second place, a double down worth 3 points, which takes
            // their camp from :2 to :5.
            Assert.True(Util.equiv(Edn("#{0 2}"), RT.get(result, K("win-camp"))));
            Assert.True(Util.equiv(Edn("[0 2]"), RT.get(Game("-winner", game), K("final"))));
            Assert.Equal(true, RT.get(result, K("double-down?")));
            Assert.Equal(3L, RT.get(result, K("win-point")));
            Assert.True(Util.equiv(Edn("{:should-inc 3 :actual-inc 3 :next-level-num :5 :next-camp #{0 2}}"),
                Call("clojure.core", "dissoc", RT.get(result, K("upgrade")), K("next-progress"))));
            Assert.True(Util.equiv(Edn("{#{0 2} :5 #{1 3} :2}"), Call("clojure.core", "get-in", Game("-summary", game), Edn("[:final :upgrade :next-progress :camps-level]"))));
        }

        [Fact]
        public void Combinations_are_typed_and_compared_by_family_with_bombs_above_all_and_wild_cards()
        {
            // Level card 7 makes h7 the wild card below; only the listed types can be formed.
            var rules = Edn("{:level-card-num :7 :legal-combi-types [:pass :single :pair :triple :full-house :straight :connected-pairs" +
                " :connected-triples :bomb :straight-flush :king-bomb]}");
            // With no type, the first of all combinations found for the cards is taken; with a
            // type, only that type is searched. RT.first of an empty result gives null.
            object Combi(string cards, string type = null) =>
                RT.first(type == null ? Call("nornerio.gd.combination", "cards->combis", rules, Call("norsavel.poker-utils.card", "str->cards", cards))
                    : Call("nornerio.gd.combination", "cards->combis", rules, Call("norsavel.poker-utils.card", "str->cards", cards), RT.vector(K(type)), null));
            string TypeOf(string cards) => ((Keyword)Call("nornerio.gd.combination", "-type", Combi(cards))).Name;
            bool Higher(string a, string b) => RT.booleanCast(Call("nornerio.gd.combination", "-higher?", Combi(a), Combi(b)));

            Assert.Equal("single", TypeOf("d9"));
            Assert.Equal("pair", TypeOf("d9 s9"));
            Assert.Equal("triple", TypeOf("d9 s9 c9"));
            Assert.Equal("full-house", TypeOf("d9 s9 c9 dk sk"));
            Assert.Equal("straight", TypeOf("sa d2 c3 h4 s5"));
            Assert.Equal("connected-pairs", TypeOf("sq dq sk dk sa da"));
            Assert.Equal("connected-triples", TypeOf("s3 d3 c3 s4 d4 c4"));
            Assert.Equal("bomb", TypeOf("d9 s9 c9 h9"));
            Assert.Equal("straight-flush", TypeOf("s8 s9 st sj sq"));
            Assert.Equal("king-bomb", TypeOf("jb jb jr jr"));
            // Cards that form no legal combination are typed :unplayable.
            Assert.Equal("unplayable", TypeOf("d9 s8"));

            // The heart of the level (h7) stands for any card but a joker.
            Assert.Equal("pair", TypeOf("h7 sk"));
            Assert.Equal("bomb", TypeOf("h7 d9 s9 c9"));
            Assert.Equal("straight-flush", TypeOf("h7 s8 s9 st sj"));
            // A joker cannot be matched by the wild card, so no pair exists and Combi returns
            // null.
            Assert.Null(Combi("h7 jr", "pair"));
            // :replace maps the wild card to the card it stands for; beside sk it becomes a heart
            // king.
            Assert.True(Util.equiv(Edn("{:suit :h :num :k}"), RT.get(RT.get(Combi("h7 sk"), K("replace")), RT.first(Call("norsavel.poker-utils.card", "str->cards", "h7")))));

            // Same type: the bigger point wins; the level card ranks above A, jokers above it.
            Assert.True(Higher("d7", "sa"));
            Assert.True(Higher("jb", "d7"));
            Assert.False(Higher("sa", "da"));
            // Straights of the same length compare by their top card, so the one ending in A beats
            // the one ending in K.
            Assert.True(Higher("st sj sq sk sa", "s9 dt sj sq sk"));
            // A pair and a triple are different families, so neither is higher.
            Assert.False(Higher("d9 s9", "c8 h8 s8"));
            // The A of A2345 is low.
            Assert.False(Higher("sa d2 c3 h4 s5", "d2 c3 h4 s5 d6"));
            // Bombs beat every other family; more cards beat fewer; a straight flush sits between
            // the 5-card and the 6-card bombs; the king bomb beats them all.
            Assert.True(Higher("d3 s3 c3 h3", "sq dq sk dk sa da"));
            // Two decks are in play, so a card can repeat; five threes make a 5-card bomb, which
            // beats four aces.
            Assert.True(Higher("d3 s3 c3 h3 d3", "sa da ca ha"));
            Assert.True(Higher("s8 s9 st sj sq", "dk sk ck hk dk"));
            Assert.True(Higher("d3 s3 c3 h3 d3 s3", "s8 s9 st sj sq"));
            // The king bomb beats even an 8-card bomb.
            Assert.True(Higher("jb jb jr jr", "d3 s3 c3 h3 d3 s3 c3 h3"));
            Assert.False(Higher("sq dq sk dk sa da", "d3 s3 c3 h3"));
        }

        [Fact]
        public void A_play_is_checked_against_the_seat_the_hand_and_the_table()
        {
            // Seat 0 leads with two cards and seat 1 holds three, which keeps the possible matches
            // small.
            var game = StepTo(Setup("{:shuffle? true :fast-robot? true :assign-str-cards {0 \"d3 dk\" 1 \"s3 c5 c6\"}}"), "play");
            // Seat 1 acting when only seat 0 may act is :invalid-act.
            Assert.Same(K("invalid-act"), Rejection(() => Game("-advance", game, PlayMove(1, "single", Card(Hand(game, 1), "s3")))));
            // The leader cannot pass.
            Assert.Same(K("cannot-pass"), Rejection(() => Game("-advance", game, PlayMove(0, "pass"))));
            // A card taken from another seat's hand is :not-have-cards.
            Assert.Same(K("not-have-cards"), Rejection(() => Game("-advance", game, PlayMove(0, "single", Card(Hand(game, 1), "s3")))));
            Assert.Same(K("invalid-combination"), Rejection(() => Game("-advance", game, PlayMove(0, "pair", Card(Hand(game, 0), "d3"), Card(Hand(game, 0), "dk")))));

            var led = Game("-advance", game, PlayMove(0, "single", Card(Hand(game, 0), "dk")));
            Assert.True(Util.equiv(Edn("{1 [:play]}"), NextActs(led)));
            // A 3 does not beat the king that was led.
            Assert.Same(K("can-not-beat"), Rejection(() => Game("-advance", led, PlayMove(1, "single", Card(Hand(led, 1), "s3")))));

            // The seat's legal moves are a pass and the matches that beat the king; choosing cards
            // instantiates them.
            var possible = Game("-possible-moves", led, 1L);
            Assert.Contains(RT.seqToArray(RT.seq(possible)), m => Util.equiv(RT.get(m, K("combi-type")), Edn("{:combi-type :pass}")));
            var chosen = RT.vector(Card(Hand(led, 1), "c5"), Card(Hand(led, 1), "c6"));
            // Two clubs of 5 and 6 form no combination that beats a single king, so no move is
            // instantiated.
            Assert.Equal(0, RT.count(Game("-instantiate-moves", led, possible, chosen)));
            // Takes the first possible move, which the check below shows hands the turn to seat 2,
            // as a pass does.
            var passed = Game("-advance", led, RT.first(possible));
            Assert.True(Util.equiv(Edn("{2 [:play]}"), NextActs(passed)));
        }

        /// <summary>
        /// Sets camp {0 2} at level :5 and camp {1 3} at :3 with last hand's finish orders, so
        /// tribute applies, and stops just before the deal.
        /// </summary>
        static object TributeGame(string preFinishOrders, string assigned) =>
            StepTo(Setup("{:shuffle? true :fast-robot? true :progress {:curr-camp #{0 2} :camps-level {#{0 2} :5 #{1 3} :3}" +
                " :pre-finish-orders " + preFinishOrders + "} :assign-str-cards " + assigned + "}"), "deal");

        [Fact]
        public void Tribute_is_paid_by_the_last_finisher_and_repaid_with_a_card_of_ten_or_lower()
        {
            // Last hand's finish places: seat 0 first, seat 3 last. Seat 3's biggest card is its big joker.
            var game = Step(TributeGame("[0 1 2 3]", "{3 \"jr jb\" 1 \"jr\"}"));
            Assert.True(Util.equiv(Edn("{3 [:pay-tribute]}"), NextActs(game)));
            var pay = Game("-possible-moves", game, 3L);
            // Only the biggest card, jr, is offered as tribute.
            Assert.True(Util.equiv(Call("clojure.core", "vec", Call("clojure.core", "map", K("card"), pay)), RT.vector(Card(Hand(game, 3), "jr"))));
            Assert.Same(K("invalid-tribute-card"), Rejection(() => Game("-advance", game,
                RT.mapUniqueKeys(K("pos"), 3L, K("act"), K("pay-tribute"), K("card"), Card(Hand(game, 3), "jb")))));

            game = Game("-advance", game, RT.first(pay));
            Assert.True(Util.equiv(Edn("{100 [:declare-repay-tribute]}"), NextActs(game)));
            game = Step(game);
            Assert.True(Util.equiv(Edn("{0 [:repay-tribute]}"), NextActs(game)));
            // The tribute went to seat 0, the first finisher.
            Assert.Contains(Card(Hand(game, 0), "jr"), RT.seqToArray(RT.seq(Hand(game, 0))));

            var repay = Game("-robot-move", game, 0L, null);
            var repaid = RT.get(repay, K("card"));
            // The repaid card's point lies from 2 to 10 and is not of :5, the level of camp {0 2}.
            Assert.InRange((long)Call("nornerio.gd.combination", "num->point", RT.get(repaid, K("num"))), 2L, 10L);
            Assert.NotSame(K("5"), RT.get(repaid, K("num")));
            game = Game("-advance", game, repay);
            Assert.Contains(repaid, RT.seqToArray(RT.seq(Hand(game, 3))));
            // Seat 0 gave one card and received one, so it still holds 27.
            Assert.Equal(27, RT.count(Hand(game, 0)));
            // The payer, seat 3, leads.
            Assert.True(Util.equiv(Edn("{3 [:play]}"), NextActs(game)));
        }

        [Fact]
        public void Tribute_is_refused_when_the_payers_hold_both_big_jokers()
        {
            // Seat 3, the only payer, holds both jr, so the table refuses tribute instead of
            // asking for it.
            var game = Step(TributeGame("[0 1 2 3]", "{3 \"jr jr\"}"));
            Assert.True(Util.equiv(Edn("{100 [:refuse-tribute]}"), NextActs(game)));
            game = Step(game);
            Assert.True(Util.equiv(Edn("{0 [:play]}"), NextActs(game)));
            // No card left seat 3's hand.
            Assert.Equal(27, RT.count(Hand(game, 3)));
        }

        [Fact]
        public void A_double_down_scores_three_levels_and_both_losers_pay_tribute()
        {
            // The players vector is indexed by seat; seats 0 and 2 finish 0 and 1, a double down
            // for camp {0 2}.
            var players = Edn("[{:finish-order 0} {:finish-order 2} {:finish-order 1} {:finish-order 3}]");
            var rules = Edn("{:camps #{#{0 2} #{1 3}} :curr-camp #{1 3} :level-card-num :q :progress {:camps-level {#{0 2} :q #{1 3} :9}}}");
            var result = Call("nornerio.gd.core", "game-result", rules, players);
            Assert.True(Util.equiv(Edn("{:win-camp #{0 2} :win-point 3 :double-down? true :pass-a? false}"),
                Call("clojure.core", "select-keys", result, Edn("[:win-camp :win-point :double-down? :pass-a?]"))));
            // From :q three levels would pass A: the upgrade stops there.
            Assert.True(Util.equiv(Edn("{:should-inc 3 :actual-inc 2 :next-level-num :a}"),
                Call("clojure.core", "select-keys", RT.get(result, K("upgrade")), Edn("[:should-inc :actual-inc :next-level-num]"))));
            // Camp {0 2} finishes first and last, giving 1 point and no double down.
            var firstAndLast = Call("nornerio.gd.core", "game-result", rules, Edn("[{:finish-order 0} {:finish-order 1} {:finish-order 3} {:finish-order 2}]"));
            Assert.Equal(1L, RT.get(firstAndLast, K("win-point")));
            Assert.Equal(false, RT.get(firstAndLast, K("double-down?")));

            // After a double down both seats of the losing camp pay; the bigger card goes to the
            // first finisher and its payer leads once the tribute is repaid.
            var game = Step(TributeGame("[0 2 1 3]", "{0 \"jr jb\" 2 \"jr\" 1 \"jb\"}"));
            Assert.True(Util.equiv(Edn("{1 [:pay-tribute] 3 [:pay-tribute]}"), NextActs(game)));
            game = StepTo(game, "repay-tribute");
            // Takes the last :declare-repay-tribute entry in :on-turn, whose :directs record who
            // pays whom.
            var declare = RT.seqToArray(RT.seq(RT.get(State(game), K("on-turn")))).Last(m => RT.get(m, K("act")) == (object)K("declare-repay-tribute"));
            var directs = Call("clojure.core", "mapv", new clojure.core.Fn { F1 = d => Call("clojure.core", "select-keys", d, Edn("[:from-pos :to-pos]")) }, RT.get(declare, K("directs")));
            Assert.True(Util.equiv(Edn("[{:from-pos 1 :to-pos 0} {:from-pos 3 :to-pos 2}]"), directs));
            game = StepTo(game, "play");
            // Seat 1, the payer of the bigger card, leads.
            Assert.True(Util.equiv(Edn("{1 [:play]}"), NextActs(game)));
        }
    }
}
