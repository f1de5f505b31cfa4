/*
 * Sets up nornerio.gd.rulesets. The header switches into the namespace and registers it. The exprs
 * then bind the default rules map, the default legal level nums, the set of supported acts, and
 * extend-rules, which builds one game's rules from options. Integers are stored as longs, the type
 * Clojure code gets for integer literals, so equality with values from Clojure code holds.
 */
using clojure.lang;

namespace a
{
    public static class gd_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd.rulesets"));
            ((IFn)new RulesetsNamespaceLoader()).invoke();
            if (!Symbol.intern(null, "nornerio.gd.rulesets").Equals(Symbol.intern(null, "clojure.core")))
            {
                // Uses updater and loader classes specific to this namespace instead of the shared
                // GdNamespaceLoader and GdLoadedLibsUpdater.
                LockingTransaction.runInTransaction(new RulesetsRefUpdater());
            }
        }
    }
}

namespace a.gd
{
    public static class rulesets_expr_0
    {
        /// <summary>
        /// The default Guandan rules: four seats in two camps (0 2 and 1 3), the admin seat 100
        /// that performs the acts no player chooses, hints at 10 cards left, and every combination
        /// type legal.
        /// </summary>
        public static void eval()
        {
            Keyword k(string name) => Keyword.intern(null, name);
            Var v = RT.var("nornerio.gd.rulesets", "default-rules");
            // :legal-combi-types lists :pass plus the ten types that GdCombiFinder builds
            // candidates for. Every act in :non-interact-acts also appears in allow-acts. The acts
            // it leaves out are pay-tribute, declare-repay-tribute, repay-tribute, play and
            // look-partner-cards.
            v.bindRoot(RT.mapUniqueKeys(
                k("player-count"), 4L,
                k("admin-pos"), 100L,
                k("start-pos"), 0L,
                k("camps"), RT.set(RT.set(0L, 2L), RT.set(1L, 3L)),
                k("legal-combi-types"), RT.vector(k("pass"), k("single"), k("pair"), k("triple"), k("full-house"), k("straight"), k("connected-pairs"), k("connected-triples"), k("bomb"), k("straight-flush"), k("king-bomb")),
                k("hint-count"), 10L,
                k("only-larger-combi?"), true,
                k("non-interact-acts"), RT.set(k("declare-level"), k("deal"), k("refuse-tribute"), k("hint-cards-count"), k("hint-finish-order"), k("declare-take-over"), k("show-hand-cards"), k("declare-end")),
                k("fast-robot?"), false,
                k("auto-pass-when-lack?"), true,
                k("finisher-look-partner?"), true,
                k("shuffle?"), true,
                k("score-strategy"), k("level")));
            v.setMeta(RT.mapUniqueKeys(k("doc"), "默认规则"));
        }
    }

    public static class rulesets_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.rulesets", "default-legal-level-nums");
            // Thirteen num keywords, with their order kept by the vector.
            v.bindRoot(RT.vector(Keyword.intern(null, "2"), Keyword.intern(null, "3"), Keyword.intern(null, "4"), Keyword.intern(null, "5"), Keyword.intern(null, "6"), Keyword.intern(null, "7"), Keyword.intern(null, "8"), Keyword.intern(null, "9"), Keyword.intern(null, "t"), Keyword.intern(null, "j"), Keyword.intern(null, "q"), Keyword.intern(null, "k"), Keyword.intern(null, "a")));
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "doc"), "默认可打的级牌"));
        }
    }

    public static class rulesets_expr_2
    {
        public static void eval()
        {
            Keyword k(string name) => Keyword.intern(null, name);
            Var v = RT.var("nornerio.gd.rulesets", "allow-acts");
            v.bindRoot(RT.set(k("declare-level"), k("deal"), k("refuse-tribute"), k("pay-tribute"), k("declare-repay-tribute"), k("repay-tribute"), k("play"), k("hint-cards-count"), k("hint-finish-order"), k("declare-take-over"), k("look-partner-cards"), k("show-hand-cards"), k("declare-end")));
            v.setMeta(RT.mapUniqueKeys(k("doc"), "当前版本代码支持的动作"));
        }
    }

    public static class rulesets_expr_3
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.rulesets", "extend-rules");
            // extend-rules is a single CampaignSetupFunction instance that takes one opts
            // argument.
            v.bindRoot(new CampaignSetupFunction());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "opts")) }), Keyword.intern(null, "doc"), "以默认规则为基础扩展出一局的规则，包括牌堆、级牌、当前打级的一方"));
        }
    }
}
