using System;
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
            if (!AppController.HasInstance) new GameObject("AppController").AddComponent<AppController>();
        }

        static Keyword K(string name) => Keyword.intern(null, name);

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));

        static object Game(string fn, params object[] args) => Call("norsavel.game-protocols.game", fn, args);

        static object GetIn(object m, string path) => Call("clojure.core", "get-in", m, Edn(path));

        static bool Is(object game, string fn) => RT.booleanCast(Game(fn, game));

        static object Match(string endStrategy, string nextStrategy, string subProperties) =>
            Game("setup-game", Edn("{:type :meta :end-strategy " + endStrategy + " :next-strategy " + nextStrategy + " :sub-properties " + subProperties + "}"));

        // Guandan answers -next-acts ({pos [act]}), the meta-game too between rounds ({100 [:setup-next]}).
        static object GuandanStep(object game)
        {
            object pos = RT.first(RT.first(RT.seq(Game("-next-acts", game))));
            return Game("-advance", game, Game("-robot-move", game, pos, null));
        }

        // Plays robot moves until the round in play is over (or the match, when it ends there).
        static object PlayRound(object game, Func<object, object> step)
        {
            for (int i = 0; i < 3000 && !Is(game, "-sub-game-end?"); i++) game = step(game);
            Assert.True(Is(game, "-sub-game-end?"));
            return game;
        }

        static object Reason(Action advance) => RT.get(Call("clojure.core", "ex-data", Assert.ThrowsAny<Exception>(advance)), K("reason"));

        const string Guandan = "{:type :gd :game-ns nornerio.gd-api :rules {:shuffle? true :fast-robot? true" +
            " :progress {:curr-camp #{0 2} :camps-level {#{0 2} :a #{1 3} :a} :pre-finish-orders [0 1 2 3]}}}";

        [Fact]
        public void Guandan_rounds_carry_the_suggested_progress_until_a_camp_passes_its_last_level()
        {
            var game = Match("{:type :sub-game-suggest}", "{:type :sub-game-suggest}", Guandan);
            int rounds = 0;
            while (!Is(game, "-end?"))
            {
                Assert.True(rounds++ < 10);
                game = PlayRound(game, GuandanStep);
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
                Assert.True(Util.equiv(GetIn(record, "[:upgrade :next-progress]"), GetIn(Game("-properties", RT.get(next, K("sub-game"))), "[:rules :progress]")));
                game = next;
            }
            Assert.True(rounds >= 2);
            Assert.Equal(rounds, RT.count(GetIn(Game("-summary", game), "[:rounds :records]")));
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
            var error = Assert.Throws<ArgumentException>(() => Game("-end?", game));
            Assert.Contains("mk-end?", error.Message);
            Assert.Contains(":first-to-five", error.Message);
        }
    }
}
