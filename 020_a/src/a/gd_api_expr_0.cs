/*
 * Enters and sets up the nornerio.gd namespace, then evaluates the namespace's top-level forms one
 * after another. GdBootstrap.Initialize is the only entry point, and its fixed call order is what
 * makes the later forms work. The header form comes first and sets up the required namespaces.
 * Protocol vars and the multimethod vars must be bound before any form that registers methods on
 * them, because those forms cast the var's root to MultiFn.
 */
using clojure.lang;

/// <summary>
/// Runs nornerio.gd's forms in order. The header requires the rulesets, combination, core and
/// score namespaces; advance (expr 50) is defined before its methods (51 on), and
/// act-available-moves (expr 21) before its methods.
/// </summary>
public static class GdBootstrap
{
    /// <summary>
    /// Initialize must run once, before any nornerio.gd var is used. Each call is a plain static
    /// eval, so an exception in one form stops every form after it.
    /// </summary>
    public static void Initialize()
    {
        a.gd_api_expr_0.eval();
        // gd_expr_4 and gd_expr_5 bind the GameState protocol map and its protocol functions
        // before the forms that follow them.
        a.gd_expr_4.eval();
        a.gd_expr_5.eval();
        a.gd_expr_6.eval();
        a.gd_expr_7.eval();
        a.gd_expr_8.eval();
        a.gd_expr_9.eval();
        a.gd_expr_10.eval();
        a.gd_expr_11.eval();
        a.gd_expr_12.eval();
        a.gd_expr_13.eval();
        a.gd_expr_14.eval();
        a.gd_expr_15.eval();
        a.gd_expr_16.eval();
        a.gd_expr_17.eval();
        a.gd_expr_18.eval();
        a.gd_expr_19.eval();
        a.gd_expr_20.eval();
        // gd_expr_21 creates the act-available-moves multimethod. The ActMoves registrations in
        // gd_expr_22 onward cast that var's root to MultiFn, so they must come after it.
        a.gd_expr_21.eval();
        a.gd_expr_22.eval();
        a.gd_expr_23.eval();
        a.gd_expr_24.eval();
        a.gd_expr_25.eval();
        a.gd_expr_26.eval();
        a.gd_expr_27.eval();
        a.gd_expr_28.eval();
        a.gd_expr_29.eval();
        a.gd_expr_30.eval();
        a.gd_expr_31.eval();
        a.gd_expr_32.eval();
        a.gd_expr_33.eval();
        a.gd_expr_34.eval();
        a.gd_expr_35.eval();
        a.gd_expr_36.eval();
        a.gd_expr_40.eval();
        a.gd_expr_41.eval();
        a.gd_expr_42.eval();
        a.gd_expr_43.eval();
        a.gd_expr_44.eval();
        a.gd_expr_45.eval();
        a.gd_expr_46.eval();
        a.gd_expr_47.eval();
        a.gd_expr_48.eval();
        a.gd_expr_49.eval();
        a.gd_expr_50.eval();
        a.gd_expr_51.eval();
        a.gd_expr_52.eval();
        a.gd_expr_53.eval();
        a.gd_expr_54.eval();
        a.gd_expr_55.eval();
        a.gd_expr_56.eval();
        a.gd_expr_57.eval();
        a.gd_expr_60.eval();
        a.gd_expr_61.eval();
        a.gd_expr_62.eval();
        a.gd_expr_63.eval();
        a.gd_expr_64.eval();
        a.gd_expr_65.eval();
        a.gd_expr_66.eval();
        a.gd_expr_67.eval();
        a.gd_expr_68.eval();
        a.gd_expr_69.eval();
        a.gd_expr_70.eval();
        a.gd_expr_71.eval();
        a.gd_expr_72.eval();
        a.gd_expr_73.eval();
        a.gd_expr_74.eval();
        a.gd_expr_75.eval();
        a.gd_expr_77.eval();
        a.gd_expr_78.eval();
        a.gd_expr_79.eval();
        a.gd_expr_80.eval();
        a.gd_expr_81.eval();
    }
}

namespace a
{
    public static class gd_api_expr_0
    {
        /// <summary>
        /// Switches the current namespace to nornerio.gd first, so the loader and the loaded-libs
        /// update both act on that namespace.
        /// </summary>
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd"));
            ((IFn)new GdNamespaceLoader
            {
                // Each entry is a [namespace :as alias] vector, in the libspec shape that require
                // takes. It pairs a namespace with the short alias used for it, such as combi or
                // card.
                Requires = new object[]
                {
                    RT.vector(Symbol.intern(null, "nornerio.gd.rulesets"), Keyword.intern(null, "as"), Symbol.intern(null, "rulesets")),
                    RT.vector(Symbol.intern(null, "nornerio.gd.combination"), Keyword.intern(null, "as"), Symbol.intern(null, "combi")),
                    RT.vector(Symbol.intern(null, "nornerio.gd.core"), Keyword.intern(null, "as"), Symbol.intern(null, "core")),
                    RT.vector(Symbol.intern(null, "nornerio.gd.score"), Keyword.intern(null, "as"), Symbol.intern(null, "score")),
                    RT.vector(Symbol.intern(null, "norsavel.poker-utils.card"), Keyword.intern(null, "as"), Symbol.intern(null, "card")),
                },
            }).invoke();
            // Symbols compare by namespace and name, so this check holds for nornerio.gd and the
            // loaded-libs update runs.
            if (!Symbol.intern(null, "nornerio.gd").Equals(Symbol.intern(null, "clojure.core")))
            {
                LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.gd") });
            }
        }
    }
}
