/*
 * Precomputes, at type initialization, every concrete combination a Guandan hand could form, as a
 * Candidate keyed by combination type. A Hand splits the given cards into wild and natural cards
 * using a caller-supplied predicate, and indexes the naturals by num and by suit plus num. Fits
 * decides from those counts whether a candidate can be formed. Build, which must only follow a
 * successful Fits, assigns actual cards, fills gaps with wild cards and records what each wild
 * card stands for. Cond, CondCandidate and CondAsCards translate between candidates and the
 * :cards-cond of match-style moves.
 */
using System;
using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// The Guandan combination search behind find-combis, find-combi-matches, cards-&gt;combis and
/// match-type-&gt;enum-type. Every combination type is a list of candidates: how many cards of
/// each num it needs (and one suit, for straight flushes). A hand can form a candidate when its
/// wild cards (the heart level cards) cover what its natural cards lack; wild cards never stand
/// for jokers, and a same-num group of another num than the level needs one natural card.
/// </summary>
internal static class GdCombiFinder
{
    internal static readonly Keyword TypeKey = Keyword.intern(null, "type");
    internal static readonly Keyword CombiTypeKey = Keyword.intern(null, "combi-type");
    internal static readonly Keyword CardsKey = Keyword.intern(null, "cards");
    internal static readonly Keyword AsCardsKey = Keyword.intern(null, "as-cards");
    internal static readonly Keyword ReplaceKey = Keyword.intern(null, "replace");
    internal static readonly Keyword CardsTypeKey = Keyword.intern(null, "cards-type");
    internal static readonly Keyword CardsCondKey = Keyword.intern(null, "cards-cond");
    internal static readonly Keyword MatchKey = Keyword.intern(null, "match");
    internal static readonly Keyword NumsKey = Keyword.intern(null, "nums");
    internal static readonly Keyword LevelCardNumKey = Keyword.intern(null, "level-card-num");
    internal static readonly Keyword LegalCombiTypesKey = Keyword.intern(null, "legal-combi-types");
    internal static readonly Var ToCombiVar = RT.var("nornerio.gd.combination", "->combi");
    internal static readonly Var SortCombisVar = RT.var("nornerio.gd.combination", "sort-combis");

    /// <summary>
    /// One concrete shape. Needs keeps num-to-count pairs in insertion order, which Build follows
    /// when laying out cards. Suit is set only for straight flushes, and Size is the total number
    /// of cards required.
    /// </summary>
    internal sealed class Candidate
    {
        public Keyword Type;
        public Keyword Suit;
        public List<KeyValuePair<Keyword, int>> Needs = new List<KeyValuePair<Keyword, int>>();
        public bool Sequence;
        public int Size;

        /// <summary>
        /// Returns the same instance so that needs can be chained, and keeps Size equal to the sum
        /// of the counts.
        /// </summary>
        public Candidate Need(Keyword num, int count)
        {
            Needs.Add(new KeyValuePair<Keyword, int>(num, count));
            Size += count;
            return this;
        }
    }

    internal sealed class Hand
    {
        /// <summary>
        /// Cards the predicate marks wild go only to Wilds, in hand order, which fixes the order in
        /// which Build uses them. All other cards go to Naturals and to both indexes.
        /// </summary>
        public readonly List<object> Naturals = new List<object>();
        public readonly List<object> Wilds = new List<object>();
        public readonly Dictionary<object, List<object>> ByNum = new Dictionary<object, List<object>>();
        public readonly Dictionary<Tuple<object, object>, List<object>> BySuitNum = new Dictionary<Tuple<object, object>, List<object>>();

        public Hand(object cards, Func<object, bool> wild)
        {
            for (ISeq s = RT.seq(cards); s != null; s = s.next())
            {
                object card = s.first();
                if (wild(card)) { Wilds.Add(card); continue; }
                Naturals.Add(card);
                Add(ByNum, GdCardRanks.Num(card), card);
                Add(BySuitNum, Tuple.Create(GdCardRanks.Suit(card), GdCardRanks.Num(card)), card);
            }
        }

        static void Add<TK>(Dictionary<TK, List<object>> d, TK k, object card)
        {
            if (!d.TryGetValue(k, out var l)) d[k] = l = new List<object>();
            l.Add(card);
        }

        /// <summary>
        /// Uses the suit-and-num index for suited candidates and the num index otherwise. A missing
        /// key yields a fresh empty list, never null.
        /// </summary>
        public List<object> Of(Candidate c, Keyword num)
        {
            List<object> l;
            bool found = c.Suit == null ? ByNum.TryGetValue(num, out l) : BySuitNum.TryGetValue(Tuple.Create((object)c.Suit, (object)num), out l);
            return found ? l : new List<object>();
        }
    }

    static readonly Keyword Single = K("single"), Pair = K("pair"), Triple = K("triple"), FullHouse = K("full-house"),
        Straight = K("straight"), ConnectedPairs = K("connected-pairs"), ConnectedTriples = K("connected-triples"),
        Bomb = K("bomb"), StraightFlush = K("straight-flush"), KingBomb = K("king-bomb");
    internal static readonly Keyword Pass = K("pass"), Unplayable = K("unplayable");

    static Keyword K(string name) => Keyword.intern(null, name);

    /// <summary>
    /// Built once by the static initializer; later code only reads these shared lists.
    /// </summary>
    static readonly Dictionary<Keyword, List<Candidate>> Candidates = BuildCandidates();

    // Sequence rank r (1 for a low A up to 14 for a high A) to its num.
    static Keyword RankNum(int r) => r == 1 || r == 14 ? GdCardRanks.AceNum : GdCardRanks.Nums[r - 2];

    static Dictionary<Keyword, List<Candidate>> BuildCandidates()
    {
        var all = new Dictionary<Keyword, List<Candidate>>();
        void add(Candidate c)
        {
            if (!all.TryGetValue(c.Type, out var l)) all[c.Type] = l = new List<Candidate>();
            l.Add(c);
        }
        // Singles and pairs may be jokers. Triples, bombs and the triple part of a full house use
        // Nums only.
        var withJokers = new List<Keyword>(GdCardRanks.Nums) { GdCardRanks.SmallJoker, GdCardRanks.BigJoker };
        foreach (var n in withJokers)
        {
            add(new Candidate { Type = Single }.Need(n, 1));
            add(new Candidate { Type = Pair }.Need(n, 2));
        }
        foreach (var n in GdCardRanks.Nums)
        {
            add(new Candidate { Type = Triple }.Need(n, 3));
            // One bomb candidate per size, from 4 to 10 cards of the same num.
            for (int k = 4; k <= 10; k++) add(new Candidate { Type = Bomb }.Need(n, k));
            foreach (var p in withJokers)
                if (p != n) add(new Candidate { Type = FullHouse }.Need(n, 3).Need(p, 2));
        }
        // start is a sequence rank. Straights start at ranks 1 to 10 and span five ranks, so start
        // 10 covers ranks 10 to 14 and ends on the high A, while start 1 begins with the low A.
        for (int start = 1; start <= 13; start++)
        {
            if (start <= 10)
            {
                var straight = new Candidate { Type = Straight, Sequence = true };
                for (int r = start; r < start + 5; r++) straight.Need(RankNum(r), 1);
                add(straight);
                foreach (var suit in GdCardRanks.Suits)
                {
                    var flush = new Candidate { Type = StraightFlush, Suit = suit, Sequence = true };
                    for (int r = start; r < start + 5; r++) flush.Need(RankNum(r), 1);
                    add(flush);
                }
            }
            // Connected pairs span three ranks, so the last start is 12 (ranks 12, 13, 14).
            // Connected triples span two ranks, so every start up to 13 fits, the last being ranks
            // 13 and 14.
            if (start <= 12) add(new Candidate { Type = ConnectedPairs, Sequence = true }.Need(RankNum(start), 2).Need(RankNum(start + 1), 2).Need(RankNum(start + 2), 2));
            add(new Candidate { Type = ConnectedTriples, Sequence = true }.Need(RankNum(start), 3).Need(RankNum(start + 1), 3));
        }
        // Jokers can never be supplied by wild cards, so a king bomb needs two natural small and
        // two natural big jokers.
        add(new Candidate { Type = KingBomb }.Need(GdCardRanks.SmallJoker, 2).Need(GdCardRanks.BigJoker, 2));
        return all;
    }

    /// <summary>
    /// Non-keyword entries and unknown types are skipped. Candidates come out in the order of
    /// types, then in build order.
    /// </summary>
    internal static IEnumerable<Candidate> CandidatesOf(object types)
    {
        for (ISeq s = RT.seq(types); s != null; s = s.next())
            if (s.first() is Keyword t && Candidates.TryGetValue(t, out var l))
                foreach (var c in l) yield return c;
    }

    /// <summary>
    /// Whether the hand can form c; with exact, c must use every card of the hand.
    /// </summary>
    internal static bool Fits(Candidate c, Hand hand, object levelCardNum, bool exact)
    {
        // Example with the level num 2 and a hand of the 7 of clubs plus a heart 2 treated as
        // wild. For a pair of 7s: have is 1, missing 1, used 1. One missing card does not exceed
        // one wild, and under exact, used 1 equals 1 natural and missing 1 equals 1 wild, so the
        // result is true. A pair of 9s fails at the non-sequence check.
        int missing = 0, used = 0;
        foreach (var need in c.Needs)
        {
            int have = hand.Of(c, need.Key).Count;
            // Under exact, a surplus of naturals of one num would leave cards unused.
            if (exact && have > need.Value) return false;
            if (GdCardRanks.IsJoker(need.Key) && have < need.Value) return false;
            // Only sequences and groups of the level num may take a num entirely from wild cards.
            if (!c.Sequence && have == 0 && need.Key != levelCardNum) return false;
            missing += Math.Max(0, need.Value - have);
            used += Math.Min(have, need.Value);
        }
        if (missing > hand.Wilds.Count) return false;
        // Under exact, every natural must be placed and every wild card must fill a gap.
        return !exact || (used == hand.Naturals.Count && missing == hand.Wilds.Count);
    }

    /// <summary>
    /// The cards, as-cards and replace map of c taken from the hand: natural cards first, then
    /// wild cards standing for the cards still needed. A wild card standing for itself (a heart of
    /// the level) has no replace entry.
    /// </summary>
    internal static IPersistentMap Build(Candidate c, Hand hand, object levelCardNum)
    {
        // Precondition: Fits returned true for this candidate and hand, otherwise nextWild can run
        // past the end of Wilds.
        var cards = new List<object>();
        var asCards = new List<object>();
        IPersistentMap replace = PersistentArrayMap.EMPTY;
        int nextWild = 0;
        foreach (var need in c.Needs)
        {
            var have = hand.Of(c, need.Key);
            for (int i = 0; i < need.Value; i++)
            {
                if (i < have.Count)
                {
                    cards.Add(have[i]);
                    asCards.Add(have[i]);
                    continue;
                }
                // Wild cards are consumed in hand order across all needs, not per need.
                object wild = hand.Wilds[nextWild++];
                Keyword suit = c.Suit ?? GdCardRanks.HeartSuit;
                cards.Add(wild);
                // A wild card standing for a heart of the level num is just itself. It goes into
                // as-cards unchanged and gets no replace entry.
                if (suit == GdCardRanks.HeartSuit && need.Key == levelCardNum)
                {
                    asCards.Add(wild);
                    continue;
                }
                // Continuing the pair-of-7s example: cards become [7 of clubs, wild], as-cards [7
                // of clubs, {suit heart, num 7}], and replace maps the wild card to that map.
                object asCard = RT.mapUniqueKeys(GdCardRanks.SuitKey, suit, GdCardRanks.NumKey, need.Key);
                asCards.Add(asCard);
                replace = replace.assoc(wild, asCard);
            }
        }
        // :replace is null rather than an empty map when no wild card stands for another card.
        return RT.mapUniqueKeys(CombiTypeKey, c.Type, CardsKey, PersistentVector.create(cards), AsCardsKey, PersistentVector.create(asCards), ReplaceKey, RT.count(replace) == 0 ? null : replace);
    }

    internal static object ToCombi(IPersistentMap spec, object levelCardNum) => ((IFn)ToCombiVar.getRawRoot()).invoke(spec, levelCardNum);

    internal static IPersistentMap PassSpec() =>
        RT.mapUniqueKeys(CombiTypeKey, Pass, CardsKey, PersistentVector.EMPTY, AsCardsKey, PersistentVector.EMPTY, ReplaceKey, null);

    internal static bool HasType(object types, Keyword type)
    {
        // Uses reference comparison, which relies on interned keywords.
        for (ISeq s = RT.seq(types); s != null; s = s.next())
            if (s.first() == (object)type) return true;
        return false;
    }

    internal static Func<object, bool> WildOf(object universalCards) =>
        card => universalCards != null && RT.booleanCast(((IFn)universalCards).invoke(card));

    /// <summary>
    /// The as-cards a match's :cards-cond describes, for computing its strength.
    /// </summary>
    internal static object CondAsCards(object match)
    {
        object cond = CardsCondKey.invoke(match);
        // A missing :suit in the cond defaults to hearts.
        object suit = GdCardRanks.SuitKey.invoke(cond) ?? GdCardRanks.HeartSuit;
        var cards = new List<object>();
        // One as-card per entry of :nums, with repeats kept, so a pair condition yields two cards.
        for (ISeq s = RT.seq(NumsKey.invoke(cond)); s != null; s = s.next())
            cards.Add(RT.mapUniqueKeys(GdCardRanks.SuitKey, suit, GdCardRanks.NumKey, s.first()));
        return PersistentVector.create(cards);
    }

    /// <summary>
    /// The candidate a match's :combi-type and :cards-cond describe.
    /// </summary>
    internal static Candidate CondCandidate(object match)
    {
        object cond = CardsCondKey.invoke(match);
        // Nums are compared as a multiset. For example, [:9 :7 :9 :7 :9] matches the full house of
        // three 9s and two 7s, but not three 7s and two 9s.
        string nums = NumsKeyOf(RT.seq(NumsKey.invoke(cond)));
        foreach (var c in CandidatesOf(RT.vector(CombiTypeKey.invoke(match))))
            if (c.Suit == GdCardRanks.SuitKey.invoke(cond) && NumsKeyOf(RT.seq(NumsKey.invoke(Cond(c)))) == nums) return c;
        return null;
    }

    static string NumsKeyOf(ISeq nums)
    {
        var l = new List<string>();
        for (ISeq s = nums; s != null; s = s.next()) l.Add(s.first().ToString());
        // The ordinal sort makes the key independent of the order of :nums.
        l.Sort(StringComparer.Ordinal);
        return string.Join(" ", l);
    }

    /// <summary>
    /// The :cards-cond of a candidate: its needed nums, and its suit for a straight flush.
    /// </summary>
    internal static IPersistentMap Cond(Candidate c)
    {
        var nums = new List<object>();
        // Each num is repeated count times, so this expansion and CondCandidate round-trip.
        foreach (var need in c.Needs)
            for (int i = 0; i < need.Value; i++) nums.Add(need.Key);
        IPersistentMap cond = RT.mapUniqueKeys(NumsKey, PersistentVector.create(nums));
        return c.Suit == null ? cond : cond.assoc(GdCardRanks.SuitKey, c.Suit);
    }
}
