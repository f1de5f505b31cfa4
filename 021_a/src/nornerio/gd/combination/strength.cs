using System;
using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// Card ranks shared by nornerio.gd.combination.strength and nornerio.gd.combination: the point of
/// each :num (:2 is 2 up to :a 14, the small joker :b 16, the big joker :r 17) and the level card's
/// point 15, which ranks it above A and below the jokers outside sequences.
/// </summary>
internal static class GdCardRanks
{
    internal static readonly Keyword NumKey = Keyword.intern(null, "num");
    internal static readonly Keyword SuitKey = Keyword.intern(null, "suit");
    internal static readonly Keyword IdKey = Keyword.intern(null, "id");
    internal static readonly Keyword HeartSuit = Keyword.intern(null, "h");
    internal static readonly Keyword AceNum = Keyword.intern(null, "a");
    internal static readonly Keyword TwoNum = Keyword.intern(null, "2");
    internal static readonly Keyword SmallJoker = Keyword.intern(null, "b");
    internal static readonly Keyword BigJoker = Keyword.intern(null, "r");
    internal static readonly Keyword[] Nums = { K("2"), K("3"), K("4"), K("5"), K("6"), K("7"), K("8"), K("9"), K("t"), K("j"), K("q"), K("k"), K("a") };
    internal static readonly Keyword[] Suits = { K("s"), K("h"), K("c"), K("d") };
    internal const long LevelPoint = 15L;

    internal static Keyword K(string name) => Keyword.intern(null, name);

    internal static object Num(object card) => NumKey.invoke(card);

    internal static object Suit(object card) => SuitKey.invoke(card);

    /// <summary>
    /// The natural point of a num, or -1 for anything else, such as the hidden :x.
    /// </summary>
    internal static long NaturalPoint(object num)
    {
        int i = Array.IndexOf(Nums, num);
        if (i >= 0) return i + 2;
        if (num == (object)SmallJoker) return 16L;
        if (num == (object)BigJoker) return 17L;
        return -1L;
    }

    internal static long Point(object num, object levelCardNum) =>
        num != null && num == levelCardNum && Array.IndexOf(Nums, num) >= 0 ? LevelPoint : NaturalPoint(num);

    internal static bool IsJoker(object num) => num == (object)SmallJoker || num == (object)BigJoker;

    /// <summary>
    /// Top rank of a sequence (straight, straight flush, connected pairs or triples): A counts as
    /// 1 when the sequence also holds a 2 (A2345, AA2233, AAA222), else as 14.
    /// </summary>
    internal static long SequenceTop(object cards)
    {
        var nums = new HashSet<object>();
        for (ISeq s = RT.seq(cards); s != null; s = s.next()) nums.Add(Num(s.first()));
        bool aceLow = nums.Contains(AceNum) && nums.Contains(TwoNum);
        long top = 0;
        foreach (var n in nums) top = Math.Max(top, aceLow && n == (object)AceNum ? 1L : NaturalPoint(n));
        return top;
    }
}

/// <summary>
/// num-&gt;point: the natural point of a card :num, nil for an unknown num.
/// </summary>
public class NumToPoint : AFunction
{
    public override object invoke(object num)
    {
        long p = GdCardRanks.NaturalPoint(num);
        return p < 0 ? null : (object)p;
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// cards-strength: the strength {:type :level :point} of cards read as a combination type. The
/// strength :type is the family the type competes in: straight flushes and king bombs are bombs.
/// Bomb levels order the bomb family: 4 and 5 cards, then the straight flush (6), then 6 to 10
/// cards (7 to 11), then the king bomb (20). Other families have level 0 and compare by point.
/// </summary>
public class CardsStrength : AFunction
{
    internal static readonly Keyword TypeKey = Keyword.intern(null, "type");
    internal static readonly Keyword LevelKey = Keyword.intern(null, "level");
    internal static readonly Keyword PointKey = Keyword.intern(null, "point");
    internal static readonly Keyword PassKey = Keyword.intern(null, "pass");
    internal static readonly Keyword UnplayableKey = Keyword.intern(null, "unplayable");
    internal static readonly Keyword SingleKey = Keyword.intern(null, "single");
    internal static readonly Keyword PairKey = Keyword.intern(null, "pair");
    internal static readonly Keyword TripleKey = Keyword.intern(null, "triple");
    internal static readonly Keyword FullHouseKey = Keyword.intern(null, "full-house");
    internal static readonly Keyword StraightKey = Keyword.intern(null, "straight");
    internal static readonly Keyword ConnectedPairsKey = Keyword.intern(null, "connected-pairs");
    internal static readonly Keyword ConnectedTriplesKey = Keyword.intern(null, "connected-triples");
    internal static readonly Keyword BombKey = Keyword.intern(null, "bomb");
    internal static readonly Keyword StraightFlushKey = Keyword.intern(null, "straight-flush");
    internal static readonly Keyword KingBombKey = Keyword.intern(null, "king-bomb");

    static IPersistentMap Strength(Keyword type, long level, long point) =>
        RT.mapUniqueKeys(TypeKey, type, LevelKey, level, PointKey, point);

    public override object invoke(object type, object cards, object levelCardNum)
    {
        object firstNum = GdCardRanks.Num(RT.first(cards));
        int n = RT.count(cards);
        if (type == (object)PassKey) return Strength(PassKey, 0, 0);
        if (type == (object)SingleKey || type == (object)PairKey || type == (object)TripleKey)
            return Strength((Keyword)type, 0, GdCardRanks.Point(firstNum, levelCardNum));
        if (type == (object)BombKey)
            return Strength(BombKey, n <= 5 ? n : n + 1, GdCardRanks.Point(firstNum, levelCardNum));
        if (type == (object)StraightFlushKey) return Strength(BombKey, 6, GdCardRanks.SequenceTop(cards));
        if (type == (object)KingBombKey) return Strength(BombKey, 20, 0);
        if (type == (object)FullHouseKey)
        {
            var counts = new Dictionary<object, int>();
            for (ISeq s = RT.seq(cards); s != null; s = s.next())
            {
                object num = GdCardRanks.Num(s.first());
                counts[num] = counts.TryGetValue(num, out int c) ? c + 1 : 1;
            }
            foreach (var e in counts)
                if (e.Value == 3) return Strength(FullHouseKey, 0, GdCardRanks.Point(e.Key, levelCardNum));
        }
        if (type == (object)StraightKey || type == (object)ConnectedPairsKey || type == (object)ConnectedTriplesKey)
            return Strength((Keyword)type, 0, GdCardRanks.SequenceTop(cards));
        return Strength(UnplayableKey, 0, 0);
    }

    public override bool HasArity(int arity) => arity == 3;
}

/// <summary>
/// higher?: whether strength s1 beats s2. A bomb beats every other family and a bigger level or
/// point within the bomb family; any other family beats only the same family with a bigger point.
/// Passes and unplayable cards beat nothing.
/// </summary>
public class StrengthHigher : AFunction, Magic.Function<bool, object, object>
{
    public bool invokeTyped(object s1, object s2)
    {
        object type1 = CardsStrength.TypeKey.invoke(s1), type2 = CardsStrength.TypeKey.invoke(s2);
        long level1 = RT.longCast(CardsStrength.LevelKey.invoke(s1) ?? 0L), level2 = RT.longCast(CardsStrength.LevelKey.invoke(s2) ?? 0L);
        long point1 = RT.longCast(CardsStrength.PointKey.invoke(s1) ?? 0L), point2 = RT.longCast(CardsStrength.PointKey.invoke(s2) ?? 0L);
        if (type1 == null || type1 == (object)CardsStrength.PassKey || type1 == (object)CardsStrength.UnplayableKey) return false;
        if (type1 == (object)CardsStrength.BombKey && type2 != (object)CardsStrength.BombKey) return true;
        if (type1 != type2) return false;
        return level1 > level2 || (level1 == level2 && point1 > point2);
    }

    public override object invoke(object s1, object s2) => invokeTyped(s1, s2) ? Magic.Constants.True : Magic.Constants.False;

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// Runs nornerio.gd.combination.strength's forms in order.
/// </summary>
public static class StrengthBootstrap
{
    public static void Initialize()
    {
        a.gd.combination_expr_0.eval();
        a.gd.combination.strength_expr_0.eval();
        a.gd.combination.strength_expr_1.eval();
        a.gd.combination.strength_expr_2.eval();
    }
}

namespace a.gd
{
    public static class combination_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd.combination.strength"));
            ((IFn)new GdNamespaceLoader()).invoke();
            if (!Symbol.intern(null, "nornerio.gd.combination.strength").Equals(Symbol.intern(null, "clojure.core")))
            {
                LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.gd.combination.strength") });
            }
        }
    }
}

namespace a.gd.combination
{
    public static class strength_expr_0
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.combination.strength", "num->point");
            v.bindRoot(new NumToPoint());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "num")) }), Keyword.intern(null, "doc"), "牌面点数，2为2，A为14，小王16，大王17"));
        }
    }

    public static class strength_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.combination.strength", "cards-strength");
            v.bindRoot(new CardsStrength());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "type"), Symbol.intern(null, "cards"), Symbol.intern(null, "level-card-num")) }), Keyword.intern(null, "doc"), "牌型组合的强度 {:type :level :point}，同花顺、天王炸的:type为:bomb"));
        }
    }

    public static class strength_expr_2
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd.combination.strength", "higher?");
            v.bindRoot(new StrengthHigher());
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Symbol.intern(null, "strength1"), Symbol.intern(null, "strength2")) }), Keyword.intern(null, "doc"), "第一个牌型强度是否压得过第二个"));
        }
    }
}
