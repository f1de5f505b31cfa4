/*
 * Loads the namespace norsavel.meta-game.score.core into the Clojure runtime. It switches to the
 * namespace, sets up the final-rule-points multimethod with a default method, and binds four
 * score-builder fns with arglists and docs. Initialize runs the three steps in a fixed order. Each
 * step only reads and writes namespace vars.
 */
using clojure.lang;

/// <summary>
/// Loads norsavel.meta-game.score.core: the namespace, then final-rule-points and the score
/// builders in the order they use each other.
/// </summary>
public static class ScoreCoreBootstrap
{
    /// <summary>
    /// Calling this twice rebinds the four builders, while the multimethod survives through the
    /// check in core_expr_1.
    /// </summary>
    public static void Initialize()
    {
        a.meta_game.score.core_expr_0.eval();
        a.meta_game.score.core_expr_1.eval();
        a.meta_game.score.core_expr_2.eval();
    }
}

namespace a.meta_game.score
{
    public static class core_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.meta-game.score.core"));
        }
    }

    public static class core_expr_1
    {
        public static void eval()
        {
            // A reload keeps the multimethod and its methods.
            Var v = RT.var("norsavel.meta-game.score.core", "final-rule-points");
            if (!(v.hasRoot() && v.deref() is MultiFn))
            {
                // Dispatch values come from FinalRuleTypeLookup applied to the arguments and fall
                // back to :default. They are matched through the global hierarchy, so isa?
                // relations also select methods.
                v.bindRoot(new MultiFn("final-rule-points", new FinalRuleTypeLookup(), Keyword.intern(null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));
            }
            // setMeta replaces all earlier metadata on the var. The addMethod that follows
            // overwrites any earlier :default method.
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "doc"), "Final points of a meta-game, one per position, by the rule {:type .. :opts ..}.\n  Takes the rule, the score and the rounds summary."));
            ((MultiFn)v.getRawRoot()).addMethod(Keyword.intern(null, "default"), new RoundsTotalPoints());
        }
    }

    public static class core_expr_2
    {
        /// <summary>
        /// Binds the root, then sets metadata with exactly one arglist and a doc, replacing any
        /// metadata the var had.
        /// </summary>
        static void Def(string name, IFn f, IPersistentVector arglist, string doc)
        {
            Var v = RT.var("norsavel.meta-game.score.core", name);
            v.bindRoot(f);
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create((System.Collections.IList)new object[] { arglist }), Keyword.intern(null, "doc"), doc));
        }

        public static void eval()
        {
            Def("score-independence", new RecordIndependenceRounds(), RT.vector(Symbol.intern(null, "score"), Symbol.intern(null, "sub-game-score")),
                "keep the sub-game score of each round under [:independence :rounds :records]");
            Def("mk-score-round", new RoundScoreBuilder(), RT.vector(Symbol.intern(null, "rounds")),
                "Return f-score-round of 3 args: score, sub-game-score and summary-rounds.");
            // The single arglist destructures one vector argument into type and opts.
            Def("mk-score-final", new LocatedFinalRulePoints(), RT.vector(RT.vector(Symbol.intern(null, "type"), Symbol.intern(null, "opts"))),
                "Return f-score-final of 2 args: score and summary-rounds.");
            Def("mk-score", new ScoreRoundsBuilder(), RT.vector(RT.mapUniqueKeys(Keyword.intern(null, "keys"), RT.vector(Symbol.intern(null, "rounds"), Symbol.intern(null, "final")))),
                "Return f-score of 4 args: score, sub-game-score, summary-rounds and end?.");
        }
    }
}
