using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// Namespace norsavel.poker-utils.combination.rank: orders of nums and suits given as maps from a
/// num (or suit) to its place, and the default rank of a combination.
/// </summary>
public static class PokerRankInitializer
{
    public static void Initialize()
    {
        global::a.poker_utils.combination.rank_expr_0.eval();
        global::a.poker_utils.combination.rank_expr_1.eval();
    }
}

/// <summary>
/// (compare a b order-map): compares the places of a and b in order-map.
/// </summary>
public class PokerRankCompare : AFunction
{
    public override object invoke(object a, object b, object orderMap) => (long)Util.compare(RT.get(orderMap, a), RT.get(orderMap, b));

    public override bool HasArity(int n) => n == 3;
}

/// <summary>
/// (rank-default onmap num-map): the places of the onmap's nums, the most frequent nums first and
/// higher places first among equally frequent ones; e.g. a full house of 8s over 4s gives
/// [place-of-8 place-of-4]. Ranks of one combination type compare element by element.
/// </summary>
public class PokerRankDefault : AFunction
{
    internal static Var OccurrencesVar = RT.var("norsavel.poker-utils.combination.onmap", "-occurrences");
    internal static Var NumsEqualVar = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");

    public override object invoke(object om, object numMap)
    {
        var counts = new List<long>();
        for (ISeq s = RT.seq(((IFn)OccurrencesVar.getRawRoot()).invoke(om)); s != null; s = s.next()) counts.Add(RT.longCast(s.first()));
        counts.Sort((x, y) => y.CompareTo(x));
        IPersistentVector rank = PersistentVector.EMPTY;
        foreach (long c in counts)
        {
            var places = new List<long>();
            for (ISeq s = RT.seq(((IFn)NumsEqualVar.getRawRoot()).invoke(om, c)); s != null; s = s.next()) places.Add(RT.longCast(RT.get(numMap, s.first())));
            places.Sort((x, y) => y.CompareTo(x));
            foreach (long p in places) rank = rank.cons(p);
        }
        return rank;
    }

    public override bool HasArity(int n) => n == 2;
}

namespace a.poker_utils.combination
{
    public static class rank_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.combination.rank"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
        }
    }

    public static class rank_expr_1
    {
        static object Places(string names)
        {
            var kvs = new List<object>();
            foreach (string name in names.Split(' '))
            {
                kvs.Add(Keyword.intern(null, name));
                kvs.Add((long)(kvs.Count / 2));
            }
            return RT.mapUniqueKeys(kvs.ToArray());
        }

        public static void eval()
        {
            RT.var("norsavel.poker-utils.combination.rank", "num-map-poker").bindRoot(Places("2 3 4 5 6 7 8 9 t j q k a"));
            RT.var("norsavel.poker-utils.combination.rank", "suit-map-poker").bindRoot(Places("c d h s"));
            RT.var("norsavel.poker-utils.combination.rank", "compare").bindRoot(new PokerRankCompare());
            RT.var("norsavel.poker-utils.combination.rank", "rank-default").bindRoot(new PokerRankDefault());
        }
    }
}
