/*
 * Checks the Big Two generators against the game's own rule check. Fifty generated moves must each
 * pass -break-rules? against the state they carry. A generated setup, once dealt by setup, must
 * give out exactly its deck's card count and allow a legal robot move.
 */
using clojure.lang;
using Xunit;

namespace IntegratedClient.Tests.BigTwo
{
    // The Big Two generators make valid setups, states and moves.
    public class BigTwoGeneratorTests
    {
        /// <summary>
        /// Reads the var's root and casts it, so a var whose root is not a function fails here with
        /// a cast error.
        /// </summary>
        static IFn Fn(string ns, string name) => (IFn)RT.var(ns, name).getRawRoot();
        static object Generate(object generator) => Fn("clojure.spec.gen.alpha", "generate").invoke(generator);
        static Keyword K(string name) => Keyword.intern(null, name);

        [Fact]
        public void Generated_moves_keep_the_rules_of_generated_states_and_setups_deal()
        {
            NamespaceInitializers.Register();
            // Loads both namespaces so the vars looked up below have roots.
            RT.var("clojure.core", "require").invoke(Symbol.intern(null, "norsavel.big-two.specs.generators"), Symbol.intern(null, "norsavel.big-two"));
            for (int i = 0; i < 50; i++)
            {
                object move = Generate(Fn("norsavel.big-two.specs.generators", "move-cg").invoke());
                Assert.Null(Fn("norsavel.big-two.state", "-break-rules?").invoke(RT.get(move, K("state")), move));
            }
            object setup = Generate(RT.var("norsavel.big-two.specs.generators", "setup-cg").getRawRoot());
            object state = Fn("norsavel.big-two", "setup").invoke(setup);
            Assert.Equal(RT.count(RT.get(setup, K("deck"))), RT.count(Fn("clojure.core", "mapcat").invoke(K("cards"), Fn("clojure.core", "map").invoke(K("combi"), RT.get(state, K("players"))))));
            object move0 = Fn("norsavel.big-two", "robot-move").invoke(state, Fn("norsavel.big-two", "next-pos").invoke(state), null);
            Assert.Null(Fn("norsavel.big-two.state", "-break-rules?").invoke(state, move0));
        }
    }
}
