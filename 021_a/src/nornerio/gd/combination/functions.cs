using System;
using System.Collections.Generic;
using clojure.lang;
using nornerio.gd.combination;

/// <summary>
/// A Combination protocol function of one argument; nil gives nil.
/// </summary>
public class CombinationProtocolFn : AFunction
{
    internal Func<Combination, object> Method;

    public override object invoke(object combi) => combi == null ? null : Method((Combination)combi);

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// -higher?: whether combi beats other.
/// </summary>
public class CombinationHigherFn : AFunction
{
    public override object invoke(object combi, object other) => ((Combination)combi)._higher_QMARK_(other);

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// find-universal-cards: the set of wild cards among cards, the hearts of the level
/// (:level-card-num of rules). The set is called as a predicate on cards.
/// </summary>
public class FindUniversalCards : AFunction
{
    public override object invoke(object rules, object cards)
    {
        object level = GdCombiFinder.LevelCardNumKey.invoke(rules);
        var wilds = new List<object>();
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            if (GdCardRanks.Suit(s.first()) == (object)GdCardRanks.HeartSuit && GdCardRanks.Num(s.first()) == level) wilds.Add(s.first());
        return PersistentHashSet.create((System.Collections.IList)wilds);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// cards-&gt;combis: every combination that uses exactly these cards, strongest first. With a
/// replace map the wild cards stand for what it gives; without one every reading of the wild
/// cards is tried. The two-argument form tries the rules' legal types and gives one :unplayable
/// combination when none fits.
/// </summary>
public class CardsToCombis : AFunction
{
    public override object invoke(object rules, object cards)
    {
        object combis = invoke(rules, cards, GdCombiFinder.LegalCombiTypesKey.invoke(rules), null);
        if (RT.seq(combis) != null) return combis;
        IPersistentMap spec = RT.mapUniqueKeys(GdCombiFinder.CombiTypeKey, GdCombiFinder.Unplayable, GdCombiFinder.CardsKey, cards, GdCombiFinder.AsCardsKey, cards, GdCombiFinder.ReplaceKey, null);
        return RT.vector(GdCombiFinder.ToCombi(spec, GdCombiFinder.LevelCardNumKey.invoke(rules)));
    }

    public override object invoke(object rules, object cards, object types, object replace)
    {
        object level = GdCombiFinder.LevelCardNumKey.invoke(rules);
        var combis = new List<object>();
        if (RT.seq(cards) == null)
        {
            if (GdCombiFinder.HasType(types, GdCombiFinder.Pass)) combis.Add(GdCombiFinder.ToCombi(GdCombiFinder.PassSpec(), level));
            return PersistentVector.create(combis);
        }
        bool replaced = RT.count(replace) > 0;
        object asCards = cards;
        if (replaced)
        {
            var l = new List<object>();
            for (ISeq s = RT.seq(cards); s != null; s = s.next()) l.Add(RT.get(replace, s.first(), s.first()));
            asCards = PersistentVector.create(l);
        }
        object universal = replaced ? null : new FindUniversalCards().invoke(rules, cards);
        var hand = new GdCombiFinder.Hand(asCards, GdCombiFinder.WildOf(universal));
        foreach (var c in GdCombiFinder.CandidatesOf(types))
        {
            if (!GdCombiFinder.Fits(c, hand, level, true)) continue;
            IPersistentMap spec = GdCombiFinder.Build(c, hand, level);
            if (replaced)
                spec = RT.mapUniqueKeys(GdCombiFinder.CombiTypeKey, c.Type, GdCombiFinder.CardsKey, cards, GdCombiFinder.AsCardsKey, GdCombiFinder.AsCardsKey.invoke(spec), GdCombiFinder.ReplaceKey, replace);
            combis.Add(GdCombiFinder.ToCombi(spec, level));
        }
        return ((IFn)GdCombiFinder.SortCombisVar.getRawRoot()).invoke(combis);
    }

    public override bool HasArity(int arity) => arity == 2 || arity == 4;
}

/// <summary>
/// find-combis: the combinations of the given types a hand can form, one per pattern (the
/// natural cards of each num are taken in hand order), and the :pass combination when :pass is
/// among the types.
/// </summary>
public class FindCombis : AFunction
{
    public override object invoke(object rules, object cards, object types)
    {
        object level = GdCombiFinder.LevelCardNumKey.invoke(rules);
        var hand = new GdCombiFinder.Hand(cards, GdCombiFinder.WildOf(new FindUniversalCards().invoke(rules, cards)));
        var combis = new List<object>();
        if (GdCombiFinder.HasType(types, GdCombiFinder.Pass)) combis.Add(GdCombiFinder.ToCombi(GdCombiFinder.PassSpec(), level));
        foreach (var c in GdCombiFinder.CandidatesOf(types))
            if (GdCombiFinder.Fits(c, hand, level, false)) combis.Add(GdCombiFinder.ToCombi(GdCombiFinder.Build(c, hand, level), level));
        return PersistentVector.create(combis);
    }

    public override bool HasArity(int arity) => arity == 3;
}

/// <summary>
/// find-combi-matches: match-type moves for the patterns a hand can form, {:combi-type :cards-type
/// :match :cards-cond {:nums [..] :suit ..}}, which the player instantiates by choosing cards; the
/// :pass move is an enumerated one, {:combi-type :pass :cards []}. The two-argument form covers
/// the rules' legal types but :pass, the moves of a lead.
/// </summary>
public class FindCombiMatches : AFunction
{
    public override object invoke(object rules, object cards)
    {
        var types = new List<object>();
        for (ISeq s = RT.seq(GdCombiFinder.LegalCombiTypesKey.invoke(rules)); s != null; s = s.next())
            if (s.first() != (object)GdCombiFinder.Pass) types.Add(s.first());
        return invoke(rules, cards, PersistentVector.create(types));
    }

    public override object invoke(object rules, object cards, object types)
    {
        object level = GdCombiFinder.LevelCardNumKey.invoke(rules);
        var hand = new GdCombiFinder.Hand(cards, GdCombiFinder.WildOf(new FindUniversalCards().invoke(rules, cards)));
        var matches = new List<object>();
        if (GdCombiFinder.HasType(types, GdCombiFinder.Pass))
            matches.Add(RT.mapUniqueKeys(GdCombiFinder.CombiTypeKey, GdCombiFinder.Pass, GdCombiFinder.CardsKey, PersistentVector.EMPTY));
        foreach (var c in GdCombiFinder.CandidatesOf(types))
            if (GdCombiFinder.Fits(c, hand, level, false))
                matches.Add(RT.mapUniqueKeys(GdCombiFinder.CombiTypeKey, c.Type, GdCombiFinder.CardsTypeKey, GdCombiFinder.MatchKey, GdCombiFinder.CardsCondKey, GdCombiFinder.Cond(c)));
        return PersistentVector.create(matches);
    }

    public override bool HasArity(int arity) => arity == 2 || arity == 3;
}

/// <summary>
/// match-type-&gt;enum-type: the enumerated move fields {:cards :combi-type :replace} when the
/// chosen cards form exactly the match's pattern, using universal-cards as the wild cards; nil
/// otherwise.
/// </summary>
public class MatchTypeToEnumType : AFunction
{
    public override object invoke(object cards, object move, object universalCards)
    {
        var c = GdCombiFinder.CondCandidate(move);
        if (c == null) return null;
        object level = GdCardRanks.Num(RT.first(universalCards));
        var hand = new GdCombiFinder.Hand(cards, GdCombiFinder.WildOf(universalCards));
        if (!GdCombiFinder.Fits(c, hand, level, true)) return null;
        object replace = GdCombiFinder.ReplaceKey.invoke(GdCombiFinder.Build(c, hand, level));
        IPersistentMap enumType = RT.mapUniqueKeys(GdCombiFinder.CardsKey, PersistentVector.create(RT.seqToArray(RT.seq(cards)) ?? new object[0]), GdCombiFinder.CombiTypeKey, c.Type);
        return replace == null ? enumType : enumType.assoc(GdCombiFinder.ReplaceKey, replace);
    }

    public override bool HasArity(int arity) => arity == 3;
}

/// <summary>
/// match-higher?: whether a match's pattern beats the combination on the table.
/// </summary>
public class MatchHigher : AFunction
{
    internal static readonly Var CardsStrengthVar = RT.var("nornerio.gd.combination.strength", "cards-strength");
    internal static readonly Var HigherVar = RT.var("nornerio.gd.combination.strength", "higher?");
    internal static readonly Var StrengthVar = RT.var("nornerio.gd.combination", "-strength");

    public override object invoke(object match, object tableCombi, object levelCardNum)
    {
        object strength = ((IFn)CardsStrengthVar.getRawRoot()).invoke(GdCombiFinder.CombiTypeKey.invoke(match), GdCombiFinder.CondAsCards(match), levelCardNum);
        return ((IFn)HigherVar.getRawRoot()).invoke(strength, ((IFn)StrengthVar.getRawRoot()).invoke(tableCombi));
    }

    public override bool HasArity(int arity) => arity == 3;
}

/// <summary>
/// sort-cards: cards ordered by point (the level card above A), then by suit (s h c d);
/// descending when desc? is truthy.
/// </summary>
public class SortCards : AFunction
{
    public override object invoke(object cards, object desc, object levelCardNum)
    {
        var l = new List<object>(RT.seqToArray(RT.seq(cards)) ?? new object[0]);
        var keys = new Dictionary<object, long>(new ReferenceComparer());
        foreach (var card in l)
            keys[card] = GdCardRanks.Point(GdCardRanks.Num(card), levelCardNum) * 10 + Array.IndexOf(GdCardRanks.Suits, GdCardRanks.Suit(card));
        var sorted = new List<object>(l);
        StableSort(sorted, (x, y) => keys[x].CompareTo(keys[y]));
        if (RT.booleanCast(desc)) sorted.Reverse();
        return PersistentVector.create(sorted);
    }

    public override bool HasArity(int arity) => arity == 3;

    internal static void StableSort(List<object> l, Comparison<object> cmp)
    {
        var indexed = new List<KeyValuePair<int, object>>();
        for (int i = 0; i < l.Count; i++) indexed.Add(new KeyValuePair<int, object>(i, l[i]));
        indexed.Sort((x, y) => { int c = cmp(x.Value, y.Value); return c != 0 ? c : x.Key.CompareTo(y.Key); });
        for (int i = 0; i < l.Count; i++) l[i] = indexed[i].Value;
    }

    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y) => ReferenceEquals(x, y);
        public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
    }
}

/// <summary>
/// sort-cards-with-type: {:cards :as-cards} of a combination in the order it is shown: sequences
/// by their rank in the sequence (a low A first), full houses with the triple first, others by
/// point. Each wild card goes where the card it stands for goes.
/// </summary>
public class SortCardsWithType : AFunction
{
    static readonly Keyword FullHouse = Keyword.intern(null, "full-house");
    static readonly HashSet<object> Sequences = new HashSet<object> { Keyword.intern(null, "straight"), Keyword.intern(null, "straight-flush"), Keyword.intern(null, "connected-pairs"), Keyword.intern(null, "connected-triples") };

    public override object invoke(object combi)
    {
        object type = GdCombiFinder.CombiTypeKey.invoke(combi);
        object replace = GdCombiFinder.ReplaceKey.invoke(combi);
        var cards = new List<object>(RT.seqToArray(RT.seq(GdCombiFinder.CardsKey.invoke(combi))) ?? new object[0]);
        var asOf = new Dictionary<object, object>(new SortCards.ReferenceComparer());
        var asCards = new List<object>();
        var counts = new Dictionary<object, int>();
        foreach (var card in cards)
        {
            object asCard = RT.get(replace, card, card);
            asOf[card] = asCard;
            asCards.Add(asCard);
            object num = GdCardRanks.Num(asCard);
            counts[num] = counts.TryGetValue(num, out int n) ? n + 1 : 1;
        }
        bool aceLow = counts.ContainsKey(GdCardRanks.AceNum) && counts.ContainsKey(GdCardRanks.TwoNum);
        long Key(object card)
        {
            object num = GdCardRanks.Num(asOf[card]);
            long point = Sequences.Contains(type) && aceLow && num == (object)GdCardRanks.AceNum ? 1L : GdCardRanks.NaturalPoint(num);
            return type == (object)FullHouse ? (10 - counts[num]) * 100 + point : point;
        }
        SortCards.StableSort(cards, (x, y) => Key(x).CompareTo(Key(y)));
        var sortedAs = cards.ConvertAll(c => asOf[c]);
        return RT.mapUniqueKeys(GdCombiFinder.CardsKey, PersistentVector.create(cards), GdCombiFinder.AsCardsKey, PersistentVector.create(sortedAs));
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// strength-order-point: 10000 times the type's order value plus 100 times the level plus the
/// point, for sorting combinations of every type together.
/// </summary>
public class StrengthOrderPoint : AFunction, Magic.Function<long, object>
{
    static readonly Dictionary<object, long> TypeOrder = new Dictionary<object, long>
    {
        { Keyword.intern(null, "bomb"), 8 }, { Keyword.intern(null, "connected-triples"), 7 }, { Keyword.intern(null, "connected-pairs"), 6 },
        { Keyword.intern(null, "full-house"), 5 }, { Keyword.intern(null, "straight"), 4 }, { Keyword.intern(null, "triple"), 3 },
        { Keyword.intern(null, "pair"), 2 }, { Keyword.intern(null, "single"), 1 }, { Keyword.intern(null, "pass"), 0 },
    };

    public long invokeTyped(object strength)
    {
        object type = CardsStrength.TypeKey.invoke(strength);
        long order = type != null && TypeOrder.TryGetValue(type, out long o) ? o : -1L;
        return 10000L * order + 100L * RT.longCast(CardsStrength.LevelKey.invoke(strength) ?? 0L) + RT.longCast(CardsStrength.PointKey.invoke(strength) ?? 0L);
    }

    public override object invoke(object strength) => invokeTyped(strength);

    public override bool HasArity(int arity) => arity == 1;
}
