/*
 * Plays the Clojure meta-game, a match of several sub-game rounds, entirely through the
 * norsavel.game-protocols.game functions reached via RT.var. Match builds a :meta game from an end
 * strategy, a next strategy and the sub-game properties. BigTwoStep and GuandanStep pick the seat
 * to move and advance the game by the robot's move. PlayRound repeats a step until -sub-game-end?
 * holds. Once a round is over, the next step is the admin's :setup-next, which opens a new round.
 * The tests then read -score, -summary and -winner to check how rounds are recorded, totalled and
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Common;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.MetaGame
{
    // Matches of several rounds (norsavel.meta-game.core with its score namespace) as the program
    // loads them: the start requires norsavel.meta-game.core, which adds :meta and :default to
    // setup-game.
    public class MetaGameTests
    {
        static MetaGameTests()
        {
            // Runs once before the first test; the HasInstance check keeps a second AppController
            // from being created.
            if (!AppController.HasInstance) new GameObject("AppController").AddComponent<AppController>();
        }

        /// <summary>
        /// A keyword without a namespace, e.g. K("final") is :final.
        /// </summary>
        static Keyword K(string name) => Keyword.intern(null, name);

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// Looks up the var by namespace and name and applies it to the arguments as a seq, so any
        /// arity works.
        /// </summary>
        static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));

        static object Game(string fn, params object[] args) => Call("norsavel.game-protocols.game", fn, args);

        /// <summary>
        /// The path is EDN text, e.g. "[:rounds :records]" reads the record vector inside a score
        /// map.
        /// </summary>
        static object GetIn(object m, string path) => Call("clojure.core", "get-in", m, Edn(path));

        static bool Is(object game, string fn) => RT.booleanCast(Game(fn, game));

        /// <summary>
        /// The three EDN strings are spliced into the setup map as text, so each must be one
        /// complete EDN form.
        /// </summary>
        static object Match(string endStrategy, string nextStrategy, string subProperties) =>
            Game("setup-game", Edn("{:type :meta :end-strategy " + endStrategy + " :next-strategy " + nextStrategy + " :sub-properties " + subProperties + "}"));

        // Guandan answers -next-acts ({pos [act]}), the meta-game too between rounds ({100 [:setup-next]}).
        static object GuandanStep(object game)
        {
            // Takes the first seat of the {pos [act]} map. Between rounds that map holds only 100,
            // so this step also sets up the next round. The robot gets nil instead of a list of
            // moves.
            object pos = RT.first(RT.first(RT.seq(Game("-next-acts", game))));
            return Game("-advance", game, Game("-robot-move", game, pos, null));
        }

        // Plays robot moves until the round in play is over (or the match, when it ends there).
        static object PlayRound(object game, Func<object, object> step)
        {
            // The 3000-step cap stops a game that never ends from looping forever, and the assert
            // after the loop turns that case into a failure.
            for (int i = 0; i < 3000 && !Is(game, "-sub-game-end?"); i++) game = step(game);
            Assert.True(Is(game, "-sub-game-end?"));
            return game;
        }

        /// <summary>
        /// Runs the action, which must throw, and returns the :reason value from the exception's
        /// ex-data.
        /// </summary>
        static object Reason(Action advance) => RT.get(Call("clojure.core", "ex-data", Assert.ThrowsAny<Exception>(advance)), K("reason"));

        // Big Two answers -next-pos; between rounds the meta-game's robot makes the admin's move.
        static object BigTwoStep(object game)
        {
            object pos = Game("-next-pos", game);
            // Unlike GuandanStep, this passes the seat's possible moves to the robot.
            return Game("-advance", game, Game("-robot-move", game, pos, Game("-possible-moves", game, pos)));
        }

        static object SubGame(object game) => RT.get(game, K("sub-game"));

        /// <summary>
        /// Turns any Clojure collection of numbers into a long[], such as a four-seat :final score.
        /// </summary>
        static long[] Longs(object coll) => Array.ConvertAll(RT.seqToArray(RT.seq(coll)), RT.longCast);

        // Four seats, the unshuffled deck: every round deals the same hands and ends alike.
        const string BigTwo = "{:type :big-two :game-ns norsavel.big-two-api :rules {:nb-players 4 :shuffle? false}}";

        [Fact]
        public void A_counted_match_of_big_two_rounds_is_played_by_robots_and_totals_the_rounds()
        {
            // The match ends after three counted rounds, and each round's winner moves first in
            // the next.
            var game = Match("{:type :count :target 3}", "{:type :winner-first}", BigTwo);
            var points = new List<long[]>();
            for (int round = 1; round <= 3; round++)
            {
                Assert.False(Is(game, "-end?"));
                game = PlayRound(game, BigTwoStep);
                // Keeps each round's own final points so the match totals can be rechecked against
                // them.
                points.Add(Longs(RT.get(Game("-score", SubGame(game)), K("final"))));
                Assert.Equal(round, RT.count(GetIn(Game("-score", game), "[:rounds :records]")));
                // After the third round the match is over, so no :setup-next step follows.
                if (round == 3) break;
                // Between rounds only the admin seat (100) may move: it sets up the next round.
                Assert.False(Is(game, "-end?"));
                Assert.Equal(K("setup-next"), Game("-next-act", game));
                Assert.True(Util.equiv(Edn("[{:pos 100 :act :setup-next}]"), Game("-possible-moves", game, 100L)));
                game = BigTwoStep(game);
                Assert.False(Is(game, "-sub-game-end?"));
                // The freshly dealt round gives seat 0 thirteen cards.
                Assert.Equal(13, RT.count(Game("-cards", SubGame(game), 0L)));
            }
            Assert.True(Is(game, "-end?"));
            var score = Game("-score", game);
            long[] total = new long[4];
            // Sums each seat over the three rounds; e.g. a seat scoring 2, -1 and 3 totals 4.
            foreach (var p in points) for (int i = 0; i < 4; i++) total[i] += p[i];
            // Each round record in the match score must equal that round's own final points, in
            // play order.
            for (int r = 0; r < 3; r++) Assert.Equal(points[r], Longs(RT.nth(GetIn(score, "[:rounds :records]"), r)));
            Assert.Equal(total, Longs(GetIn(score, "[:rounds :total]")));
            Assert.Equal(total, Longs(RT.get(score, K("final"))));
            Assert.Equal(3, RT.count(GetIn(score, "[:independence :rounds :records]")));
            // The match's standings follow the totals; its winners are the seats with the best one.
            int best = Array.IndexOf(total, total.Max());
            Assert.Equal(K("winner"), RT.get(RT.nth(GetIn(Game("-summary", game), "[:final :players]"), best), K("round-role")));
            Assert.Equal(0L, RT.longCast(RT.get(RT.nth(GetIn(Game("-summary", game), "[:final :players]"), best), K("win-order"))));
            Assert.Contains((long)best, Longs(RT.get(Game("-winner", game), K("final"))));
            Assert.Equal(3, RT.count(GetIn(Game("-winner", game), "[:rounds :records]")));
            // Datafying the game gives an object whose metadata names its constructor symbol,
            // meta-game.
            Assert.Equal(Symbol.intern("meta-game"), RT.get(((IMeta)((clojure.core.protocols.Datafiable)game).datafy()).meta(), K("ctor")));
            // Once the match has ended, any further advance throws with reason :game-ended.
            Assert.Equal(K("game-ended"), Reason(() => Game("-advance", game, Game("-robot-move", game, 0L, null))));
        }

        [Fact]
        public void A_score_target_ends_the_match_once_the_best_total_reaches_it_or_the_worst_falls_to_it()
        {
            // With an unshuffled deck every round repeats, so one round gives the per-seat points
            // that each round adds.
            var round = PlayRound(Match("{:type :count :target 1}", "{:type :default}", BigTwo), BigTwoStep);
            long[] once = Longs(RT.get(Game("-score", round), K("final")));
            long best = once.Max(), worst = once.Min();
            // One target sits just above the best single-round total and one just below the worst.
            // Neither is reached after one round, and both are reached after two, when every total
            // has doubled.
            foreach (var target in new[] { best + 1, worst - 1 })
            {
                var game = PlayRound(Match("{:type :score :target " + target + "}", "{:type :default}", BigTwo), BigTwoStep);
                Assert.False(Is(game, "-end?"));
                game = PlayRound(BigTwoStep(game), BigTwoStep);
                Assert.True(Is(game, "-end?"));
                // Two identical rounds give each seat twice its single-round points, e.g. 3
                // becomes 6.
                Assert.Equal(Array.ConvertAll(once, x => 2 * x), Longs(GetIn(Game("-score", game), "[:rounds :total]")));
            }
        }

        [Fact]
        public void The_next_round_starts_with_the_last_winner_or_from_the_same_properties()
        {
            // A target of two rounds keeps the match open after the first, so a next round can be
            // set up.
            var ended = PlayRound(Match("{:type :count :target 2}", "{:type :winner-first}", BigTwo), BigTwoStep);
            var winner = RT.first(RT.get(Game("-winner", SubGame(ended)), K("final")));
            var next = BigTwoStep(ended);
            // Winner-first writes the last round's first winner into :rules :start-pos, and that
            // seat is the first to move.
            Assert.Equal(winner, GetIn(Game("-properties", SubGame(next)), "[:rules :start-pos]"));
            Assert.Equal(RT.longCast(winner), RT.longCast(Game("-next-pos", next)));

            // :default, and a next strategy of a type no method knows, set the next round up from the
            // last round's properties as they are.
            foreach (var strategy in new[] { "{:type :default}", "{:type :king-first}" })
            {
                ended = PlayRound(Match("{:type :count :target 2}", strategy, BigTwo), BigTwoStep);
                next = BigTwoStep(ended);
                // Properties compare equal by value, so nothing such as :start-pos was added for
                // the new round.
                Assert.True(Util.equiv(Game("-properties", SubGame(ended)), Game("-properties", SubGame(next))));
                Assert.Equal(1, RT.count(GetIn(Game("-score", next), "[:rounds :records]")));
                // With no start position set, the first mover equals that of a freshly set-up Big
                // Two game.
                Assert.Equal(Game("-next-pos", Game("setup-game", Edn(BigTwo))), Game("-next-pos", next));
            }
        }

        /// <summary>
        /// Unshuffled Guandan rules with a starting :progress that names the current camp, each
        /// camp's level and the previous finish order.
        /// </summary>
        const string Guandan = "{:type :gd :game-ns nornerio.gd-api :rules {:shuffle? false :fast-robot? true" +
            " :progress {:curr-camp #{0 2} :camps-level {#{0 2} :a #{1 3} :a} :pre-finish-orders [0 1 2 3]}}}";

        [Fact]
        public void Guandan_rounds_carry_the_suggested_progress_until_a_camp_passes_its_last_level()
        {
            // With :sub-game-suggest for both strategies, the progress each round suggests decides
            // both whether the match ends and how the next round starts.
            var game = Match("{:type :sub-game-suggest}", "{:type :sub-game-suggest}", Guandan);
            int rounds = 0;
            while (!Is(game, "-end?"))
            {
                // Fails the test if the match runs past ten rounds.
                Assert.True(rounds++ < 10);
                game = PlayRound(game, GuandanStep);
                // The newest summary record belongs to the round just played.
                var record = RT.var("clojure.core", "last").invoke(GetIn(Game("-summary", game), "[:rounds :records]"));
                if (Is(game, "-end?"))
                {
                    // The round whose winners passed A suggests no next progress: the match is over.
                    Assert.True(RT.booleanCast(RT.get(record, K("pass-a?"))));
                    Assert.Null(GetIn(record, "[:upgrade :next-progress]"));
                    break;
                }
                Assert.True(Util.equiv(Edn("{100 [:setup-next]}"), Game("-next-acts", game)));
                var next = GuandanStep(game);
                // The next round starts from the progress the ended round suggested.
                Assert.False(Is(next, "-sub-game-end?"));
                Assert.True(Util.equiv(GetIn(record, "[:upgrade :next-progress]"), GetIn(Game("-properties", SubGame(next)), "[:rules :progress]")));
                game = next;
            }
            // The match must last at least two rounds, and summary and score each keep exactly one
            // record per round.
            Assert.True(rounds >= 2);
            Assert.Equal(rounds, RT.count(GetIn(Game("-summary", game), "[:rounds :records]")));
            Assert.Equal(rounds, RT.count(GetIn(Game("-score", game), "[:rounds :records]")));
            // An ended match offers nothing to do: next act :none, no next acts, no possible
            // moves, and a robot move of {:act :none}.
            Assert.Equal(K("none"), Game("-next-act", game));
            Assert.Equal(0, RT.count(Game("-next-acts", game)));
            Assert.Null(Game("-possible-moves", game, 0L));
            Assert.True(Util.equiv(Edn("{:act :none}"), Game("-robot-move", game, 0L, null)));
            Assert.Equal(K("game-ended"), Reason(() => Game("-advance", game, Edn("{:pos 100 :act :setup-next}"))));
        }

        [Fact]
        public void An_unknown_end_strategy_type_is_rejected_with_its_reason()
        {
            var game = Match("{:type :first-to-five}", "{:type :default}", Guandan);
            // setup-game accepts the unknown type; the error only appears when -end? is evaluated.
            var error = Assert.Throws<ArgumentException>(() => Game("-end?", game));
            // The message names mk-end? and the unknown type value.
            Assert.Contains("mk-end?", error.Message);
            Assert.Contains(":first-to-five", error.Message);
        }
    }
}
