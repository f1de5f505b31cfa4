/*
 * Loads the nornerio.gd.combination namespace. The header switches into it, requires the strength
 * namespace under the alias strength, and records the namespace as loaded. Each following expr
 * then binds one or more public vars to their implementations with arglist and doc metadata.
 * CombinationBootstrap.Initialize fixes the order, and the header must come first because exprs 4
 * and 5 read roots of the strength namespace's vars. Most vars get function objects; those two
 * instead copy another namespace's current value.
 */
using System;
using clojure.lang;
using nornerio.gd.combination;

/// <summary>
/// Runs nornerio.gd.combination's forms in order. The header requires
/// nornerio.gd.combination.strength, whose cards-strength and num-&gt;point expr 4 and 5 reuse.
/// </summary>
public static class CombinationBootstrap
{
    public static void Initialize()
    {
        // The header goes first because it sets *ns* and loads the strength namespace that later
        // exprs read from.
        a.gd_expr_1.eval();
        a.gd.combination_expr_1.eval();
        a.gd.combination_expr_2.eval();
        a.gd.combination_expr_3.eval();
        a.gd.combination_expr_4.eval();
        a.gd.combination_expr_5.eval();
        a.gd.combination_expr_6.eval();
        a.gd.combination_expr_7.eval();
        a.gd.combination_expr_8.eval();
        a.gd.combination_expr_9.eval();
        a.gd.combination_expr_10.eval();
        a.gd.combination_expr_11.eval();
        a.gd.combination_expr_12.eval();
        a.gd.combination_expr_13.eval();
        a.gd.combination_expr_14.eval();
        a.gd.combination_expr_22.eval();
        a.gd.combination_expr_23.eval();
    }
}

namespace a
{
    public static class gd_expr_1
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd.combination"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "nornerio.gd.combination.strength"), Keyword.intern(null, "as"), Symbol.intern(null, "strength")) } }).invoke();
            // The two symbols compared are fixed and different, so the transaction always runs.
            if (!Symbol.intern(null, "nornerio.gd.combination").Equals(Symbol.intern(null, "clojure.core")))
            {
                // commute may only be called inside a transaction, hence the LockingTransaction
                // wrapper around the loaded-libs update.
                LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.gd.combination") });
            }
        }
    }
}

namespace a.gd
{
    internal static class CombinationVars
    {
        /// <summary>
        /// Interns the var, binds its root, and sets its metadata to one arglist built from args
        /// plus the doc. For example, Def("-higher?", f, doc, "this", "other") gives :arglists
        /// ([this other]).
        /// </summary>
        internal static void Def(string name, object root, string doc, params string[] args)
        {
            var syms = new object[args.Length];
            for (int i = 0; i < args.Length; i++) syms[i] = Symbol.intern(null, args[i]);
            Var v = RT.var("nornerio.gd.combination", name);
            v.bindRoot(root);
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(syms) }), Keyword.intern(null, "doc"), doc));
        }
    }

    public static class combination_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.combination", "Combination");
            // Binds Combination to a map that holds the fully qualified symbol under :on and the
            // Combination interface type under :on-interface.
            v.bindRoot(RT.mapUniqueKeys(Keyword.intern(null, "on"), Symbol.intern(null, "nornerio.gd.combination.Combination"), Keyword.intern(null, "on-interface"), typeof(Combination)));
        }
    }

    public static class combination_expr_2
    {
        public static void eval()
        {
            // Each accessor var wraps a lambda that calls the matching member on its Combination
            // argument. -higher? takes two arguments and has its own function class.
            CombinationVars.Def("-type", new CombinationProtocolFn { Method = c => c.PokerType() }, "牌型", "this");
            CombinationVars.Def("-cards", new CombinationProtocolFn { Method = c => c._cards() }, "牌", "this");
            CombinationVars.Def("-as-cards", new CombinationProtocolFn { Method = c => c._as_cards() }, "万能牌替换后当作的牌", "this");
            CombinationVars.Def("-replace", new CombinationProtocolFn { Method = c => c._replace() }, "万能牌替换", "this");
            CombinationVars.Def("-strength", new CombinationProtocolFn { Method = c => c._strength() }, "牌型强度", "this");
            CombinationVars.Def("-higher?", new CombinationHigherFn(), "是否压得过另一个牌型组合", "this", "other");
        }
    }

    public static class combination_expr_4
    {
        /// <summary>
        /// Copies the value num-&gt;point has in the strength namespace at this moment, so a later
        /// rebinding there is not seen here. The strength namespace must already be loaded, which
        /// the header ensures.
        /// </summary>
        public static void eval() => CombinationVars.Def("num->point", RT.var("nornerio.gd.combination.strength", "num->point").getRawRoot(), "牌面点数", "num");
    }

    public static class combination_expr_5
    {
        /// <summary>
        /// Same as expr 4: the value is captured once when this expr runs.
        /// </summary>
        public static void eval() => CombinationVars.Def("cards-strength", RT.var("nornerio.gd.combination.strength", "cards-strength").getRawRoot(), "牌型组合的强度", "type", "cards", "level-card-num");
    }

    public static class combination_expr_6
    {
        public static void eval() => CombinationVars.Def("find-universal-cards", new FindUniversalCards(), "万能牌（红桃级牌）集合", "rules", "cards");
    }

    public static class combination_expr_7
    {
        public static void eval() => CombinationVars.Def("->combi", new CombinationMapBuilder(), "构造牌型组合，并计算其强度", "spec", "level-card-num");
    }

    public static class combination_expr_8
    {
        /// <summary>
        /// PlayAdvance calls this var through its Combi helper and keeps only the first element of
        /// the result.
        /// </summary>
        public static void eval() => CombinationVars.Def("cards->combis", new CardsToCombis(), "一组牌能构成的所有牌型组合，从大到小", "rules", "cards", "types", "replace");
    }

    public static class combination_expr_9
    {
        public static void eval() => CombinationVars.Def("find-combis", new FindCombis(), "手牌中能找出的指定牌型的牌型组合，包括:pass", "rules", "cards", "types");
    }

    public static class combination_expr_10
    {
        public static void eval() => CombinationVars.Def("find-combi-matches", new FindCombiMatches(), "手牌中能找出的匹配型move", "rules", "cards", "types");
    }

    public static class combination_expr_11
    {
        public static void eval() => CombinationVars.Def("match-type->enum-type", new MatchTypeToEnumType(), "选出的牌符合匹配型move时，转化为枚举型move的字段", "cards", "move", "universal-cards");
    }

    public static class combination_expr_12
    {
        public static void eval() => CombinationVars.Def("match-higher?", new MatchHigher(), "匹配型move是否压得过牌桌上的牌型组合", "match", "table-combi", "level-card-num");
    }

    public static class combination_expr_13
    {
        public static void eval() => CombinationVars.Def("sort-cards", new SortCards(), "手牌排序", "cards", "desc?", "level-card-num");
    }

    public static class combination_expr_14
    {
        public static void eval() => CombinationVars.Def("sort-cards-with-type", new SortCardsWithType(), "按牌型排序一组牌", "combi");
    }
}
