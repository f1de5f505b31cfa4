/*
 * Defines the Clojure namespace norsavel.poker-utils.combination. It holds comparators on card
 * nums, onmap building from nums and cards, expansion of onmaps back into card vectors and a suit
 * check, and binds these and other finders into vars. Cards are maps read through :num and :suit.
 * Every fn looks up its helpers through vars at call time. So the rank and onmap namespaces, which
 * combination_expr_0 requires, must be loaded before any of these fns is invoked.
 */
using clojure.lang;

/// <summary>
/// Namespace norsavel.poker-utils.combination: the poker hands found among cards, through onmaps of
/// their nums.
/// </summary>
public static class PokerCombinationInitializer
{
    /// <summary>
    /// combination_expr_0 must run first, so that the namespace is current and its dependencies are
    /// required before the vars are bound.
    /// </summary>
    public static void Initialize()
    {
        global::a.poker_utils.combination_expr_0.eval();
        global::a.poker_utils.combination_expr_1.eval();
    }
}

/// <summary>
/// Compares two nums in poker order (num-map-poker).
/// </summary>
public class PokerNumOrder : AFunction
{
    internal static Var CompareVar = RT.var("norsavel.poker-utils.combination.rank", "compare");
    internal static Var NumMapPokerVar = RT.var("norsavel.poker-utils.combination.rank", "num-map-poker");

    /// <summary>
    /// Delegates to rank/compare with num-map-poker as the third argument, so the ordering comes
    /// entirely from that map and that compare.
    /// </summary>
    public override object invoke(object num1, object num2) => ((IFn)CompareVar.getRawRoot()).invoke(num1, num2, NumMapPokerVar.getRawRoot());

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// compare-cards-num: compares two cards by their nums in poker order.
/// </summary>
public class PokerCardNumComparer : AFunction
{
    internal static Keyword NumKey = Keyword.intern(null, "num");

    /// <summary>
    /// Builds a fresh PokerNumOrder on each call; it holds no state, so this only costs an
    /// allocation.
    /// </summary>
    public override object invoke(object card1, object card2) => new PokerNumOrder().invoke(((IFn)NumKey).invoke(card1), ((IFn)NumKey).invoke(card2));

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// onmap-of: the onmap of nums, ordered in poker order.
/// </summary>
public class PokerOnmapOf : AFunction
{
    internal static Var ReduceVar = RT.var("clojure.core", "reduce");
    internal static Var AddVar = RT.var("norsavel.poker-utils.combination.onmap", "-add");
    internal static Var EmptyVar = RT.var("norsavel.poker-utils.combination.onmap", "empty");

    /// <summary>
    /// Folds the nums into an empty onmap whose comparator is poker order. For nums [3 3 5] it adds
    /// 3, then 3, then 5; an empty seq gives the empty onmap itself.
    /// </summary>
    public override object invoke(object nums) => ((IFn)ReduceVar.getRawRoot()).invoke(AddVar.getRawRoot(), ((IFn)EmptyVar.getRawRoot()).invoke(new PokerNumOrder()), nums);

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// cards->onmap: the onmap of the cards' nums.
/// </summary>
public class PokerCardsToOnmap : AFunction
{
    internal static Keyword NumKey = Keyword.intern(null, "num");
    internal static Var MapVar = RT.var("clojure.core", "map");
    internal static Var OnmapOfVar = RT.var("norsavel.poker-utils.combination", "onmap-of");

    /// <summary>
    /// Calls onmap-of through its var, so whatever is bound there does the work, not necessarily
    /// PokerOnmapOf.
    /// </summary>
    public override object invoke(object cards) => ((IFn)OnmapOfVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(NumKey, cards));

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// onmaps->cards: for each onmap, every vector of cards taken from cards whose nums are the onmap's
/// (as many cards of a num as the onmap counts).
/// </summary>
public class PokerOnmapsToCards : AFunction
{
    internal static Keyword NumKey = Keyword.intern(null, "num");
    internal static Var ReduceVar = RT.var("clojure.core", "reduce");
    internal static Var ToVecVar = RT.var("norsavel.poker-utils.combination.onmap", "-to-vec");
    internal static Var VecAnyNVar = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
    internal static Var ConcatVar = RT.var("clojure.core", "concat");
    internal static Var ApplyVar = RT.var("clojure.core", "apply");
    internal static Var VecVar = RT.var("clojure.core", "vec");

    public override object invoke(object onmaps, object cards)
    {
        // Reduced once from all the cards with TallyCardByNum into a map, which is then looked up
        // by num for every onmap.
        object byNum = ((IFn)ReduceVar.getRawRoot()).invoke(new TallyCardByNum(), PersistentArrayMap.EMPTY, cards);
        IPersistentVector result = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(onmaps); s != null; s = s.next())
        {
            // [num choices] for each num, the choices being the ways to take its count of cards.
            IPersistentMap counts = PersistentArrayMap.EMPTY;
            // Counts each num in the onmap's vector; a vector [3 3 5] gives {3 2, 5 1}.
            for (ISeq n = RT.seq(((IFn)ToVecVar.getRawRoot()).invoke(s.first())); n != null; n = n.next())
                counts = counts.assoc(n.first(), RT.longCast(RT.get(counts, n.first(), 0L)) + 1);
            IPersistentVector groups = PersistentVector.EMPTY;
            for (ISeq e = RT.seq(counts); e != null; e = e.next())
            {
                var entry = (IMapEntry)e.first();
                // Pairs the num with the result of vec-any-n, called on the cards held under that
                // num in byNum and the needed count.
                groups = groups.cons(RT.vector(entry.key(), ((IFn)VecAnyNVar.getRawRoot()).invoke(RT.get(byNum, entry.key()), entry.val())));
            }
            // Each item from ReduceSecondValues is a collection of card collections. apply concat
            // flattens it and vec turns it into one result vector, which is appended after the
            // vectors of earlier onmaps.
            for (ISeq p = RT.seq(new ReduceSecondValues().invoke(groups)); p != null; p = p.next())
                result = result.cons(((IFn)VecVar.getRawRoot()).invoke(((IFn)ApplyVar.getRawRoot()).invoke(ConcatVar.getRawRoot(), p.first())));
        }
        // Nil or empty onmaps give an empty vector.
        return result;
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// same-suit?: whether all the cards have one suit.
/// </summary>
public class SameSuitPredicate : AFunction
{
    internal static Keyword SuitKey = Keyword.intern(null, "suit");

    public override object invoke(object cards)
    {
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            if (!Util.equiv(((IFn)SuitKey).invoke(s.first()), ((IFn)SuitKey).invoke(RT.first(cards)))) return false;
        return true;
    }

    public override bool HasArity(int n) => n == 1;
}

namespace a.poker_utils
{
    public static class combination_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.combination"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            ((IFn)RT.var("clojure.core", "require").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.combination.onmap"), Symbol.intern(null, "norsavel.poker-utils.combination.rank"));
        }
    }

    public static class combination_expr_1
    {
        /// <summary>
        /// Sets only the root; these vars get no arglists or docs.
        /// </summary>
        static void Def(string name, object f) => RT.var("norsavel.poker-utils.combination", name).bindRoot(f);

        public static void eval()
        {
            Def("compare-cards-num", new PokerCardNumComparer());
            Def("compare-cards-suit", new SuitPairApplier());
            Def("compare-poker-cards", new CompareCardsByNumThenSuit());
            Def("sort-cards", new SortPokerCards());
            Def("onmap-of", new PokerOnmapOf());
            Def("cards->onmap", new PokerCardsToOnmap());
            Def("onmaps->cards", new PokerOnmapsToCards());
            Def("invoke-onmaps", new ApplyOnmapsToCards());
            Def("same-suit?", new SameSuitPredicate());
            Def("n-of-a-kind", new CardGroupBuilder());
            Def("straights-n", new SortPartitionedRanks());
            Def("straights", new StraightsOfFive());
            Def("flushes", new CountRanksReversed());
            Def("straight-flushes", new StraightFlushFinder());
            Def("full-houses", new FullHouseCardFinder());
            Def("four-of-a-kind", new QuadsCardFinder());
            Def("three-of-a-kind", new FullHouseCandidates());
            Def("two-pairs", new TwoPairCandidates());
            Def("one-pair", new FullHouseCandidatesStrict());
            Def("high-cards", new FlushOrStraightCandidates());
        }
    }
}
