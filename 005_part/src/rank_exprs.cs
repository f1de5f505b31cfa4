/*
 * Loads the norsavel.big-two.combination.rank namespace: combination_expr_2 enters it, runs the
 * loader and then the state update, and each rank_expr binds one var with a doc string. Three vars
 * are place maps built from space-separated names, and the rest bind comparer, sorter and onmap
 * functions.
 */
using System.Collections.Generic;
using clojure.lang;

namespace a.big_two
{
    /// <summary>
    /// (ns norsavel.big-two.combination.rank ...): enters the namespace, loads the onmap and poker
    /// rank namespaces, then records it as loaded.
    /// </summary>
    public static class combination_expr_2
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.combination.rank"));
            new RankNamespaceLoader().invoke();
            // Runs only after the loader returns; runInTransaction wraps StateUpdater in an STM
            // transaction.
            LockingTransaction.runInTransaction(new StateUpdater());
        }
    }
}

namespace a.big_two.combination
{
    static class RankDefs
    {
        internal static void Def(string name, object root, string doc)
        {
            // RT.var creates the var if it does not exist yet, so Def may run before anything else
            // touches it.
            Var v = RT.var("norsavel.big-two.combination.rank", name);
            v.bindRoot(root);
            // The new metadata holds only :doc and replaces whatever the var had.
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "doc"), doc));
        }

        // Each name in order gets the next place, starting at start.
        internal static object Places(string names, long start)
        {
            // Keys and values alternate in kvs, and each key is added before its value, so
            // kvs.Count / 2 is then the name's index: "d c h s" from 0 yields {:d 0 :c 1 :h 2 :s
            // 3}.
            var kvs = new List<object>();
            foreach (string name in names.Split(' '))
            {
                kvs.Add(Keyword.intern(null, name));
                kvs.Add(start + kvs.Count / 2);
            }
            // The names must be distinct, because mapUniqueKeys takes its keys as already unique.
            return RT.mapUniqueKeys(kvs.ToArray());
        }
    }

    /// <summary>
    /// Thirteen nums from 0, so 3 gets 0 and 2 gets 12.
    /// </summary>
    public static class rank_expr_0 { public static void eval() => RankDefs.Def("num-map-2-best", RankDefs.Places("3 4 5 6 7 8 9 t j q k a 2", 0), "Places of the nums, 3 lowest and 2 highest."); }
    public static class rank_expr_1 { public static void eval() => RankDefs.Def("suit-map-dchs", RankDefs.Places("d c h s", 0), "Places of the suits: diamonds < clubs < hearts < spades."); }
    /// <summary>
    /// Starting at -2 puts a at -2 and 2 at -1, both below 3 at 0, and k at 10.
    /// </summary>
    public static class rank_expr_2 { public static void eval() => RankDefs.Def("num-map-a-low", RankDefs.Places("a 2 3 4 5 6 7 8 9 t j q k", -2), "Places of the nums in the straight A 2 3 4 5, below 3."); }
    public static class rank_expr_3 { public static void eval() => RankDefs.Def("compare-num", new NumRankComparer(), "Compares two nums, by num-map-2-best unless a num map is given."); }
    public static class rank_expr_4 { public static void eval() => RankDefs.Def("compare-suit", new SuitRankComparer(), "Compares two suits, by suit-map-dchs unless a suit map is given."); }
    public static class rank_expr_5 { public static void eval() => RankDefs.Def("compare-cards-num", new CardNumComparer(), "Compares two cards by num."); }
    public static class rank_expr_6 { public static void eval() => RankDefs.Def("compare-cards-suit", new CardSuitComparer(), "Compares two cards by suit."); }
    public static class rank_expr_7 { public static void eval() => RankDefs.Def("compare-cards", new CardComparer(), "Compares two cards by num, then by suit."); }
    public static class rank_expr_8 { public static void eval() => RankDefs.Def("sort-cards", new CardSorter(), "Sorts cards from the weakest to the strongest."); }
    public static class rank_expr_9 { public static void eval() => RankDefs.Def("sort-plays", new SortedCardsByLast(), "Sorts each play's cards, then the plays by their strongest card."); }
    public static class rank_expr_10 { public static void eval() => RankDefs.Def("nums->onmap", new NumMapReducer(), "The onmap of nums ordered by compare-num under num-map."); }
    public static class rank_expr_11 { public static void eval() => RankDefs.Def("num-rank", new OnmapCombinationBuilder(), "The rank of an onmap of nums for a combination type."); }
}
