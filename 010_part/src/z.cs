/*
 * Finds poker card combinations as callable Clojure functions: groups of one num, straights,
 * flushes, straight flushes, full houses and quads, plus card comparison and sorting. Cards are
 * maps read through the :num and :suit keywords, and cards are grouped by reducing them into a map
 * of key to conj'd cards. Each class looks up its Vars once in its static constructor and reads
 * their current root on every call, so a redefined Var takes effect without rebuilding these
 * objects. Helper functions carry per-call state in internal fields that their caller fills
 * through an object initializer before handing them to map, filter, mapcat or an onmap function.
 */
using System;
using clojure.lang;
using Magic;

#pragma warning disable 1591

/// <summary>
/// Compares or combines two cards by suit only: with two arguments it ranks the suits through the
/// rank compare function and the suit-map-poker ordering, and with three it passes both suits to
/// the given function.
/// </summary>
public class SuitPairApplier : AFunction
{
    
    private static Keyword SuitKey;
    
    
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    /// <summary>
    /// Holds a Var rather than its value; getRawRoot is read on each call, so a later redefinition
    /// of the compare function is picked up.
    /// </summary>
    private static Var RankCompareVar;
    
    
    
    private static Var RankSuitMapPokerVar;
    
    
    public SuitPairApplier()
    {
    }
    
    static SuitPairApplier()
    {
        SuitKey = ((Keyword)(RT.keyword(null, "suit")));
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        RankCompareVar = RT.var("norsavel.poker-utils.combination.rank", "compare");
        RankSuitMapPokerVar = RT.var("norsavel.poker-utils.combination.rank", "suit-map-poker");
    }
    
    public override object invoke(object card1, object card2, object f)
    {
        // Calling the keyword looks up :suit in each card map, so a card without :suit gives nil
        // to f.
        return ((IFn)f).invoke(((IFn)((object)(SuitKey))).invoke(card1), ((IFn)((object)(SuitKey))).invoke(card2));
    }
    
    public override object invoke(object card1, object card2)
    {
        // The suit-map-poker root is passed as the third argument of the rank compare function, so
        // the suit order comes from that map rather than from the keywords' own order.
        return ((IFn)RankCompareVar.getRawRoot()).invoke(((IFn)((object)(SuitKey))).invoke(card1), ((IFn)((object)(SuitKey))).invoke(card2), RankSuitMapPokerVar.getRawRoot());
    }

    /// <summary>
    /// Reports two and three as the accepted arities, the counts handled by the two invoke
    /// overloads.
    /// </summary>
    public override bool HasArity(int arity)
    {
        return (arity == 2 || arity == 3);
    }
}

public class CompareCardsByNumThenSuit : AFunction
{
    
    private static Var CompareCardsSuitVar;
    
    
    
    private static Var CompareCardsNumVar;
    
    
    public CompareCardsByNumThenSuit()
    {
    }
    
    static CompareCardsByNumThenSuit()
    {
        CompareCardsSuitVar = RT.var("norsavel.poker-utils.combination", "compare-cards-suit");
        CompareCardsNumVar = RT.var("norsavel.poker-utils.combination", "compare-cards-num");
    }
    
    /// <summary>
    /// Orders two cards by num first and falls back to suit only on a tie, e.g. two sevens compare
    /// equal by num, giving zero, and the suit comparison then decides.
    /// </summary>
    public override object invoke(object card1, object card2)
    {
        object res = ((IFn)CompareCardsNumVar.getRawRoot()).invoke(card1, card2);
        // Numbers.isZero needs a numeric result, so the num comparison has to return a number for
        // the tie check to work.
        return Numbers.isZero(res)
            ? ((IFn)CompareCardsSuitVar.getRawRoot()).invoke(card1, card2)
            : res;
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class SortPokerCards : AFunction
{
    
    private static Var SortedSetByVar;
    
    
    
    private static Var ComparePokerCardsVar;
    
    
    
    private static Var ApplyVar;
    
    
    public SortPokerCards()
    {
    }
    
    static SortPokerCards()
    {
        SortedSetByVar = RT.var("clojure.core", "sorted-set-by");
        ComparePokerCardsVar = RT.var("norsavel.poker-utils.combination", "compare-poker-cards");
        ApplyVar = RT.var("clojure.core", "apply");
    }
    
    /// <summary>
    /// apply spreads the card collection as separate arguments to sorted-set-by, so the result is a
    /// sorted set ordered by compare-poker-cards; two cards that the comparator rates as equal keep
    /// only one entry, and empty input gives an empty set.
    /// </summary>
    public override object invoke(object cards)
    {
        return ((IFn)ApplyVar.getRawRoot()).invoke(SortedSetByVar.getRawRoot(), ComparePokerCardsVar.getRawRoot(), cards);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class OnmapOfRepeated : AFunction
{

    #region Var references
    
    private static Var RepeatVar;
    
    
    
    private static Var OnmapOfVar;
    #endregion
    
    /// <summary>
    /// Repeat count given to repeat; the caller sets it through an object initializer before the
    /// function is invoked.
    /// </summary>
    internal object RepeatCount;
    
    
    public OnmapOfRepeated()
    {
    }
    
    static OnmapOfRepeated()
    {
        RepeatVar = RT.var("clojure.core", "repeat");
        OnmapOfVar = RT.var("norsavel.poker-utils.combination", "onmap-of");
    }
    
    public override object invoke(object x)
    {
        // Builds n copies of the value and turns them into an onmap, e.g. RepeatCount 2 and x a
        // num give onmap-of of that num twice.
        return ((IFn)OnmapOfVar.getRawRoot()).invoke(((IFn)RepeatVar.getRawRoot()).invoke(RepeatCount, x));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class MapOnmapsOfNums : AFunction
{
    
    private static Var NumsMoreVar;
    
    
    
    private static Var RepeatVar;
    
    
    
    private static Var OnmapOfVar;
    
    
    
    private static Var MapVar;

    static MapOnmapsOfNums()
    {
        NumsMoreVar = RT.var("norsavel.poker-utils.combination.onmap", "nums-more");
        RepeatVar = RT.var("clojure.core", "repeat");
        OnmapOfVar = RT.var("norsavel.poker-utils.combination", "onmap-of");
        MapVar = RT.var("clojure.core", "map");
    }
    
    /// <summary>
    /// Maps each element returned by nums-more for this onmap and count to an onmap of n copies of
    /// that element; the result is the lazy seq from map.
    /// </summary>
    public override object invoke(object n, object om)
    {
        // A fresh helper per call carries n as its repeat count, so concurrent calls with
        // different n do not share state.
        var x = new OnmapOfRepeated
        {
            RepeatCount = n,
        };
        return ((IFn)MapVar.getRawRoot()).invoke(x, ((IFn)NumsMoreVar.getRawRoot()).invoke(om, n));
    }

    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class ApplyOnmapsToCards : AFunction
{
    
    private static Var OnmapsToCardsVar;
    
    
    
    private static Var CardsToOnmapVar;

    static ApplyOnmapsToCards()
    {
        OnmapsToCardsVar = RT.var("norsavel.poker-utils.combination", "onmaps->cards");
        CardsToOnmapVar = RT.var("norsavel.poker-utils.combination", "cards->onmap");
    }
    
    public override object invoke(object f, object cards)
    {
        // Converts the cards to an onmap, lets f transform it, then turns the resulting onmaps
        // back into cards, passing the original cards so onmaps->cards can pick the matching
        // cards.
        return ((IFn)OnmapsToCardsVar.getRawRoot()).invoke(((IFn)f).invoke(((IFn)CardsToOnmapVar.getRawRoot()).invoke(cards)), cards);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class AnyNVector : AFunction
{
    
    private static Var VecAnyNVar;
    
    /// <summary>
    /// Group size passed to vec-any-n; set by the creator before use.
    /// </summary>
    internal object AnyCount;
    
    
    static AnyNVector()
    {
        VecAnyNVar = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
    }
    
    public override object invoke(object f)
    {
        return ((IFn)VecAnyNVar.getRawRoot()).invoke(f, AnyCount);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

/// <summary>
/// Filter predicate with both a typed Boolean entry point and the boxed IFn entry point, so the
/// same object serves typed and untyped callers.
/// </summary>
public class CountAtLeastPredicate : AFunction, Function<Boolean, object>
{
    
    private static Var CountVar;
    
    /// <summary>
    /// Minimum count a group needs to pass; set through an object initializer.
    /// </summary>
    internal object MinCount;
    
    
    static CountAtLeastPredicate()
    {
        CountVar = RT.var("clojure.core", "count");
    }
    
    bool Function<Boolean, object>.invokeTyped(object arg1)
    {
        // RT.count measures the group and the count is compared as a long, e.g. a group of three
        // sevens with MinCount 2 gives true, while a single nine gives false.
        return Numbers.gte((long)RT.count(arg1), MinCount);
    }
    
    public override object invoke(object arg1)
    {
        // Boxes the typed result into the shared Boolean constants so filter sees an ordinary
        // truthy or falsey value.
        return ((Function<Boolean, object>)(this)).invokeTyped(arg1) ? Constants.True : Constants.False;
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class AddCardByNum : AFunction
{
    
    private static Keyword NumKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var UpdateVar;

    static AddCardByNum()
    {
        NumKey = ((Keyword)(RT.keyword(null, "num")));
        ConjVar = RT.var("clojure.core", "conj");
        UpdateVar = RT.var("clojure.core", "update");
    }
    
    public override object invoke(object result, object card)
    {
        // Reduction step that appends the card under its :num key; the first card of a num is
        // conj'd onto nil, which starts a list, so each group holds its cards newest first.
        return ((IFn)UpdateVar.getRawRoot()).invoke(result, ((IFn)((object)(NumKey))).invoke(card), ConjVar.getRawRoot(), card);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class CardGroupBuilder : AFunction
{
    
    private static Keyword NumKey;
    
    
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var VecAnyNVar;
    
    
    
    private static Var MapcatVar;
    
    
    
    private static Var ReduceVar;
    
    
    
    private static Var ValsVar;
    
    
    
    private static Var UpdateVar;
    
    
    
    private static Var FilterVar;
    
    
    
    private static Var CountVar;
    
    static CardGroupBuilder()
    {
        NumKey = ((Keyword)(RT.keyword(null, "num")));
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        ConjVar = RT.var("clojure.core", "conj");
        VecAnyNVar = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
        MapcatVar = RT.var("clojure.core", "mapcat");
        ReduceVar = RT.var("clojure.core", "reduce");
        ValsVar = RT.var("clojure.core", "vals");
        UpdateVar = RT.var("clojure.core", "update");
        FilterVar = RT.var("clojure.core", "filter");
        CountVar = RT.var("clojure.core", "count");
    }

    /// <summary>
    /// Every set of n cards of one num, e.g. the pairs when n is 2.
    /// </summary>
    public override object invoke(object n, object cards)
    {
        // Reduces the cards from an empty map into num to cards, then vals keeps only the card
        // groups; empty input gives vals of an empty map, which is nil.
        object groups = ((IFn)ValsVar.getRawRoot()).invoke(((IFn)ReduceVar.getRawRoot()).invoke(new AddCardByNum(), PersistentArrayMap.EMPTY, cards));
        // Drops groups with fewer than n cards, then asks vec-any-n for the n-card selections of
        // each remaining group and concatenates them, e.g. with n 2 and cards of three sevens and
        // one nine only the seven group is passed on.
        return ((IFn)MapcatVar.getRawRoot()).invoke(new AnyNVector { AnyCount = n }, ((IFn)FilterVar.getRawRoot()).invoke(new CountAtLeastPredicate { MinCount = n }, groups));
    }

    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class DistinctNmVector : AFunction
{
    
    private static Var SetVar;
    
    
    
    private static Var VecVar;
    
    
    
    private static Var NmVar;
    
    /// <summary>
    /// Count used for both size arguments of n-m; the caller fills it before the function is
    /// invoked.
    /// </summary>
    internal object Size;
    
    
    static DistinctNmVector()
    {
        SetVar = RT.var("clojure.core", "set");
        VecVar = RT.var("clojure.core", "vec");
        NmVar = RT.var("norsavel.poker-utils.combination.onmap", "n-m");
    }
    
    public override object invoke(object f)
    {
        // n-m is called with the same size twice, then the results pass through a set to drop
        // duplicates and back to a vector, so the vector's order follows the set, not the order
        // n-m produced.
        return ((IFn)VecVar.getRawRoot()).invoke(((IFn)SetVar.getRawRoot()).invoke(((IFn)NmVar.getRawRoot()).invoke(f, Size, Size)));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class InvokeNmOnmaps : AFunction
{
    
    private static Var InvokeOnmapsVar;
    
    
    
    private static Var SetVar;
    
    
    
    private static Var VecVar;
    
    
    
    private static Var NmVar;
    
    static InvokeNmOnmaps()
    {
        InvokeOnmapsVar = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        SetVar = RT.var("clojure.core", "set");
        VecVar = RT.var("clojure.core", "vec");
        NmVar = RT.var("norsavel.poker-utils.combination.onmap", "n-m");
    }
    
    /// <summary>
    /// Runs invoke-onmaps over the cards with a fresh DistinctNmVector sized n, so each onmap is
    /// expanded to deduplicated n-m results.
    /// </summary>
    public override object invoke(object n, object cards)
    {
        var x = new DistinctNmVector
        {
            Size = n,
        };
        return ((IFn)InvokeOnmapsVar.getRawRoot()).invoke(x, cards);
    }

    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class TallyCardByNum : AFunction
{
    
    private static Keyword NumKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var UpdateVar;

    static TallyCardByNum()
    {
        NumKey = ((Keyword)(RT.keyword(null, "num")));
        ConjVar = RT.var("clojure.core", "conj");
        UpdateVar = RT.var("clojure.core", "update");
    }
    
    public override object invoke(object result, object card)
    {
        // Same step as AddCardByNum: each card is conj'd onto the list kept under its :num,
        // producing newest-first lists.
        return ((IFn)UpdateVar.getRawRoot()).invoke(result, ((IFn)((object)(NumKey))).invoke(card), ConjVar.getRawRoot(), card);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class MatchesFirstKey : AFunction
{
    
    private static Keyword AKey;
    
    
    
    private static Var EqualsVar;
    
    
    
    private static Var FirstVar;

    static MatchesFirstKey()
    {
        AKey = ((Keyword)(RT.keyword(null, "a")));
        EqualsVar = RT.var("clojure.core", "=");
        FirstVar = RT.var("clojure.core", "first");
    }
    
    public override object invoke(object f)
    {
        // Tests whether a [num cards] entry is the :a group, by comparing its first element to the
        // :a keyword.
        return ((IFn)EqualsVar.getRawRoot()).invoke((object)(AKey), ((IFn)FirstVar.getRawRoot()).invoke(f));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class ConjToAccumulator : AFunction
{
    
    private static Var ConjVar;
    
    /// <summary>
    /// Partial vector that each element is appended to; set by CardFieldMapper per call.
    /// </summary>
    internal object Accumulator;
    
    
    static ConjToAccumulator()
    {
        ConjVar = RT.var("clojure.core", "conj");
    }
    
    public override object invoke(object y)
    {
        // conj appends y at the end when the accumulator is a vector, so earlier picks keep their
        // position.
        return ((IFn)ConjVar.getRawRoot()).invoke(Accumulator, y);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class CardFieldMapper : AFunction
{
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var MapVar;
    
    /// <summary>
    /// Elements that extend the accumulator; set by MapcatCardFields before use.
    /// </summary>
    internal object coll;
    
    
    static CardFieldMapper()
    {
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        ConjVar = RT.var("clojure.core", "conj");
        MapVar = RT.var("clojure.core", "map");
    }

    public override object invoke(object x)
    {
        // Produces one new vector per element of coll, each being x plus that element, e.g. x [7h]
        // and coll (8h 8d) give ([7h 8h] [7h 8d]).
        return ((IFn)MapVar.getRawRoot()).invoke(new ConjToAccumulator { Accumulator = x }, coll);
    }

    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class MapcatCardFields : AFunction
{
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var MapcatVar;
    
    
    
    private static Var MapVar;
    
    static MapcatCardFields()
    {
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        ConjVar = RT.var("clojure.core", "conj");
        MapcatVar = RT.var("clojure.core", "mapcat");
        MapVar = RT.var("clojure.core", "map");
    }

    /// <summary>
    /// One step of a cartesian product: each vector of acc extended by each element of coll.
    /// </summary>
    public override object invoke(object acc, object coll)
    {
        // Trace: acc ([]) and coll (a b) give ([a] [b]); a next step with coll (c) gives ([a c] [b
        // c]). An empty coll makes every vector disappear.
        return ((IFn)MapcatVar.getRawRoot()).invoke(new CardFieldMapper { coll = coll }, acc);
    }

    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class ReduceSecondValues : AFunction
{
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var MapcatVar;
    
    
    
    private static Var ReduceVar;
    
    
    
    private static Var MapVar;
    
    
    
    private static Var SecondVar;
    
    static ReduceSecondValues()
    {
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        ConjVar = RT.var("clojure.core", "conj");
        MapcatVar = RT.var("clojure.core", "mapcat");
        ReduceVar = RT.var("clojure.core", "reduce");
        MapVar = RT.var("clojure.core", "map");
        SecondVar = RT.var("clojure.core", "second");
    }

    /// <summary>
    /// The vectors taking one element from the second of each group, e.g. one card of each num of a
    /// straight's [num cards] groups.
    /// </summary>
    public override object invoke(object groups)
    {
        // The seed is a vector holding one empty vector, so the first step has something to
        // extend; with no groups the reduce returns that seed, one empty vector. Example: groups
        // [5 (5h)] and [6 (6h 6d)] give ([5h 6h] [5h 6d]).
        return ((IFn)ReduceVar.getRawRoot()).invoke(new MapcatCardFields(), RT.vector(PersistentVector.EMPTY), ((IFn)MapVar.getRawRoot()).invoke(SecondVar.getRawRoot(), groups));
    }

    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

/// <summary>
/// Predicate over a window of [num cards] groups that decides if the window's nums form a run of
/// Count, either plainly consecutive or as an ace-led run when Fallback is truthy.
/// </summary>
public class StraightRankCalculator : AFunction
{
    
    private static Keyword TwoKey;
    
    
    
    private static Keyword AKey;
    
    
    
    private static Var DecVar;
    
    
    
    private static Var FfirstVar;
    
    
    
    private static Var EqualsVar;
    
    
    
    private static Var NumMapPokerVar;
    
    
    
    private static Var SecondVar;
    
    
    
    private static Var MinusVar;
    
    
    
    private static Var FirstVar;
    
    
    
    private static Var LastVar;
    
    /// <summary>
    /// Window length n; must match the partition size so the expected spread Count minus one fits
    /// the window.
    /// </summary>
    internal object Count;
    
    
    /// <summary>
    /// The ace-low flag; when falsey only plainly consecutive windows pass.
    /// </summary>
    internal object Fallback;
    
    
    static StraightRankCalculator()
    {
        TwoKey = ((Keyword)(RT.keyword(null, "2")));
        AKey = ((Keyword)(RT.keyword(null, "a")));
        DecVar = RT.var("clojure.core", "dec");
        FfirstVar = RT.var("clojure.core", "ffirst");
        EqualsVar = RT.var("clojure.core", "=");
        NumMapPokerVar = RT.var("norsavel.poker-utils.combination.rank", "num-map-poker");
        SecondVar = RT.var("clojure.core", "second");
        MinusVar = RT.var("clojure.core", "-");
        FirstVar = RT.var("clojure.core", "first");
        LastVar = RT.var("clojure.core", "last");
    }
    
    public override object invoke(object f)
    {
        // Consecutive when the num-map-poker value of the last group's num minus that of the first
        // group's num equals Count minus one, e.g. with Count 5 and values 4 and 8 the spread is
        // 4, which matches.
        object isConsecutive = ((IFn)EqualsVar.getRawRoot()).invoke(((IFn)DecVar.getRawRoot()).invoke(Count), ((IFn)MinusVar.getRawRoot()).invoke(((IFn)NumMapPokerVar.getRawRoot()).invoke(((IFn)FirstVar.getRawRoot()).invoke(((IFn)LastVar.getRawRoot()).invoke(f))), ((IFn)NumMapPokerVar.getRawRoot()).invoke(((IFn)FfirstVar.getRawRoot()).invoke(f))));
        object result;
        // Clojure truthiness: only false and nil fail, so a non-Boolean result counts as true when
        // it is not null.
        if (isConsecutive is Boolean ? (Boolean)isConsecutive : isConsecutive != null)
        {
            result = isConsecutive;
        }
        else
        {
            object fallback = Fallback;
            if (!(fallback is Boolean ? (Boolean)fallback : fallback != null))
            {
                // Returns the falsey flag itself, so the window is rejected without further
                // checks.
                result = fallback;
            }
            else
            {
                // The ace-low path needs the window to start with the :a group, which is there
                // because the ace groups are copied to the front before partitioning.
                object startsWithAce = ((IFn)EqualsVar.getRawRoot()).invoke(AKey, ((IFn)FfirstVar.getRawRoot()).invoke(f));
                if (!(startsWithAce is Boolean ? (Boolean)startsWithAce : startsWithAce != null))
                {
                    result = startsWithAce;
                }
                else
                {
                    object secondIsTwo = ((IFn)EqualsVar.getRawRoot()).invoke(TwoKey, ((IFn)FirstVar.getRawRoot()).invoke(((IFn)SecondVar.getRawRoot()).invoke(f)));
                    // With :a first and :2 second, the rest must be consecutive from the 2, e.g.
                    // Count 5 needs value of the last num minus value of :2 to equal 3, which a
                    // window :a :2 :3 :4 :5 satisfies.
                    result = (secondIsTwo is Boolean ? (Boolean)secondIsTwo : secondIsTwo != null)
                        ? ((IFn)EqualsVar.getRawRoot()).invoke(((IFn)MinusVar.getRawRoot()).invoke(Count, (long)(2)), ((IFn)MinusVar.getRawRoot()).invoke(((IFn)NumMapPokerVar.getRawRoot()).invoke(((IFn)FirstVar.getRawRoot()).invoke(((IFn)LastVar.getRawRoot()).invoke(f))), ((IFn)NumMapPokerVar.getRawRoot()).invoke(((IFn)FirstVar.getRawRoot()).invoke(((IFn)SecondVar.getRawRoot()).invoke(f)))))
                        : secondIsTwo;
                }
            }
        }

        return result;
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class SortPartitionedRanks : AFunction
{
    
    private static Keyword NumKey;
    
    
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword TwoKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Keyword AKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var ConcatVar;
    
    
    
    private static Var SortByVar;
    
    
    
    private static Var MapcatVar;
    
    
    
    private static Var ReduceVar;
    
    
    
    private static Var DecVar;
    
    
    
    private static Var FfirstVar;
    
    
    
    private static Var EqualsVar;
    
    
    
    private static Var UpdateVar;
    
    
    
    private static Var FilterVar;
    
    
    
    private static Var MapVar;
    
    
    
    private static Var CompareVar;
    
    
    
    private static Var NumMapPokerVar;
    
    
    
    private static Var SecondVar;
    
    
    
    private static Var MinusVar;
    
    
    
    private static Var FirstVar;
    
    
    
    private static Var LastVar;
    
    
    
    private static Var PartitionVar;
    
    static SortPartitionedRanks()
    {
        NumKey = ((Keyword)(RT.keyword(null, "num")));
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        TwoKey = ((Keyword)(RT.keyword(null, "2")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        AKey = ((Keyword)(RT.keyword(null, "a")));
        ConjVar = RT.var("clojure.core", "conj");
        ConcatVar = RT.var("clojure.core", "concat");
        SortByVar = RT.var("clojure.core", "sort-by");
        MapcatVar = RT.var("clojure.core", "mapcat");
        ReduceVar = RT.var("clojure.core", "reduce");
        DecVar = RT.var("clojure.core", "dec");
        FfirstVar = RT.var("clojure.core", "ffirst");
        EqualsVar = RT.var("clojure.core", "=");
        UpdateVar = RT.var("clojure.core", "update");
        FilterVar = RT.var("clojure.core", "filter");
        MapVar = RT.var("clojure.core", "map");
        CompareVar = RT.var("norsavel.poker-utils.combination.rank", "compare");
        NumMapPokerVar = RT.var("norsavel.poker-utils.combination.rank", "num-map-poker");
        SecondVar = RT.var("clojure.core", "second");
        MinusVar = RT.var("clojure.core", "-");
        FirstVar = RT.var("clojure.core", "first");
        LastVar = RT.var("clojure.core", "last");
        PartitionVar = RT.var("clojure.core", "partition");
    }

    /// <summary>
    /// straights-n: every n cards of n consecutive nums in poker order. The ace groups are also put
    /// in front, so with ace-low? the ace may start a straight (A 2 3 4 5).
    /// </summary>
    public override object invoke(object n, object cards, object aceLow)
    {
        // Groups cards by num into newest-first lists and sorts the [num cards] entries by num
        // with PokerNumOrder; each num appears once since map keys are unique.
        object groups = ((IFn)SortByVar.getRawRoot()).invoke(FirstVar.getRawRoot(), new PokerNumOrder(), ((IFn)ReduceVar.getRawRoot()).invoke(new TallyCardByNum(), PersistentArrayMap.EMPTY, cards));
        // The :a entries are prepended to the sorted groups, then partition with step 1 makes
        // every window of n neighbours; partition drops a short tail, so fewer than n distinct
        // nums give no windows at all.
        object windows = ((IFn)PartitionVar.getRawRoot()).invoke(n, 1L, ((IFn)ConcatVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(new MatchesFirstKey(), groups), groups));
        // Keeps the windows that form a run and expands each into all card vectors taking one card
        // per num, so two sevens in a run give two straights.
        return ((IFn)MapcatVar.getRawRoot()).invoke(new ReduceSecondValues(), ((IFn)FilterVar.getRawRoot()).invoke(new StraightRankCalculator { Count = n, Fallback = aceLow }, windows));
    }

    public override bool HasArity(int arity)
    {
        return (arity == 3);
    }
}

public class StraightsOfFive : AFunction
{
    
    private static Var StraightsNVar;
    
    static StraightsOfFive()
    {
        StraightsNVar = RT.var("norsavel.poker-utils.combination", "straights-n");
    }
    
    public override object invoke(object cards)
    {
        // The one-argument form turns ace-low off by passing false.
        return ((IFn)this).invoke(cards, Constants.False);
    }
    
    public override object invoke(object cards, object f)
    {
        // Fixes the straight length at five and forwards the ace-low flag unchanged to
        // straights-n.
        return ((IFn)StraightsNVar.getRawRoot()).invoke((long)(5), cards, f);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1 || arity == 2);
    }
}

public class AnyFiveVector : AFunction
{
    
    private static Var VecAnyNVar;
    
    static AnyFiveVector()
    {
        VecAnyNVar = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
    }
    
    public override object invoke(object f)
    {
        return ((IFn)VecAnyNVar.getRawRoot()).invoke(f, (long)(5));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class TallyCardBySuit : AFunction
{
    
    private static Keyword SuitKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var UpdateVar;

    static TallyCardBySuit()
    {
        SuitKey = ((Keyword)(RT.keyword(null, "suit")));
        ConjVar = RT.var("clojure.core", "conj");
        UpdateVar = RT.var("clojure.core", "update");
    }
    
    public override object invoke(object result, object card)
    {
        // Reduction step grouping by :suit; as with the num tallies, each suit's list holds its
        // cards newest first.
        return ((IFn)UpdateVar.getRawRoot()).invoke(result, ((IFn)((object)(SuitKey))).invoke(card), ConjVar.getRawRoot(), card);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 2);
    }
}

public class CountRanksReversed : AFunction
{
    
    private static Keyword SuitKey;
    
    
    
    private static Keyword StartLineKey;
    
    
    
    private static Keyword SourceSpanKey;
    
    
    
    private static Keyword EndColumnKey;
    
    
    
    private static Keyword ColumnKey;
    
    
    
    private static Keyword LineKey;
    
    
    
    private static Keyword EndLineKey;
    
    
    
    private static Keyword StartColumnKey;
    
    
    
    private static Var ConjVar;
    
    
    
    private static Var VecAnyNVar;
    
    
    
    private static Var MapcatVar;
    
    
    
    private static Var ReduceVar;
    
    
    
    private static Var ValsVar;
    
    
    
    private static Var UpdateVar;
    
    
    
    private static Var MapVar;
    
    
    
    private static Var ReverseVar;
    
    static CountRanksReversed()
    {
        SuitKey = ((Keyword)(RT.keyword(null, "suit")));
        StartLineKey = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKey = ((Keyword)(RT.keyword(null, "source-span")));
        EndColumnKey = ((Keyword)(RT.keyword(null, "end-column")));
        ColumnKey = ((Keyword)(RT.keyword(null, "column")));
        LineKey = ((Keyword)(RT.keyword(null, "line")));
        EndLineKey = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKey = ((Keyword)(RT.keyword(null, "start-column")));
        ConjVar = RT.var("clojure.core", "conj");
        VecAnyNVar = RT.var("norsavel.poker-utils.combination.onmap", "vec-any-n");
        MapcatVar = RT.var("clojure.core", "mapcat");
        ReduceVar = RT.var("clojure.core", "reduce");
        ValsVar = RT.var("clojure.core", "vals");
        UpdateVar = RT.var("clojure.core", "update");
        MapVar = RT.var("clojure.core", "map");
        ReverseVar = RT.var("clojure.core", "reverse");
    }

    /// <summary>
    /// flushes: every 5 cards of one suit.
    /// </summary>
    public override object invoke(object cards)
    {
        // Builds suit to card list from an empty map and keeps only the lists; no cards give nil
        // and so an empty result.
        object groups = ((IFn)ValsVar.getRawRoot()).invoke(((IFn)ReduceVar.getRawRoot()).invoke(new TallyCardBySuit(), PersistentArrayMap.EMPTY, cards));
        // Reverse undoes the newest-first order that conj onto a list gives, so each suit's cards
        // reach vec-any-n in input order before it picks five-card selections.
        return ((IFn)MapcatVar.getRawRoot()).invoke(new AnyFiveVector(), ((IFn)MapVar.getRawRoot()).invoke(ReverseVar.getRawRoot(), groups));
    }

    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class StraightFlushFinder : AFunction
{
    
    private static Var SameSuitVar;
    
    
    
    private static Var StraightsVar;
    
    
    
    private static Var FilterVar;
    
    static StraightFlushFinder()
    {
        SameSuitVar = RT.var("norsavel.poker-utils.combination", "same-suit?");
        StraightsVar = RT.var("norsavel.poker-utils.combination", "straights");
        FilterVar = RT.var("clojure.core", "filter");
    }
    
    public override object invoke(object cards)
    {
        // The one-argument form calls the two-argument one with ace-low false.
        return ((IFn)this).invoke(cards, Constants.False);
    }
    
    public override object invoke(object cards, object f)
    {
        // Gets every straight for the ace-low flag, then keeps only those whose cards satisfy
        // same-suit?, so the work is proportional to the number of straights, not of flushes.
        object straights = ((IFn)StraightsVar.getRawRoot()).invoke(cards, f);
        return ((IFn)FilterVar.getRawRoot()).invoke(SameSuitVar.getRawRoot(), straights);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1 || arity == 2);
    }
}

public class FullHouseOnmap : AFunction
{
    
    private static Var NmVar;
    
    static FullHouseOnmap()
    {
        NmVar = RT.var("norsavel.poker-utils.combination.onmap", "n-m");
    }
    
    public override object invoke(object f)
    {
        // Asks n-m for three of one num and two of another in the given onmap.
        return ((IFn)NmVar.getRawRoot()).invoke(f, (long)(3), (long)(2));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class FullHouseCardFinder : AFunction
{
    
    private static Var InvokeOnmapsVar;
    
    
    
    private static Var NmVar;
    
    static FullHouseCardFinder()
    {
        InvokeOnmapsVar = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        NmVar = RT.var("norsavel.poker-utils.combination.onmap", "n-m");
    }
    
    public override object invoke(object cards)
    {
        // Runs invoke-onmaps over the cards with the three-and-two n-m step, yielding the
        // full-house card combinations it builds.
        return ((IFn)InvokeOnmapsVar.getRawRoot()).invoke(new FullHouseOnmap(), cards);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class QuadsOnmapFactory : AFunction
{
    
    private static Var NAnyMVar;
    
    static QuadsOnmapFactory()
    {
        NAnyMVar = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
    }
    
    public override object invoke(object f)
    {
        // Asks n-any-m for four of one num and one of any other in the given onmap.
        return ((IFn)NAnyMVar.getRawRoot()).invoke(f, (long)(4), (long)(1));
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}

public class QuadsCardFinder : AFunction
{
    
    private static Var NAnyMVar;

    private static Var InvokeOnmapsVar;

    static QuadsCardFinder()
    {
        NAnyMVar = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
        InvokeOnmapsVar = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
    }
    
    public override object invoke(object cards)
    {
        // Runs invoke-onmaps over the cards with the four-and-one step, yielding the quads
        // combinations it builds.
        return ((IFn)InvokeOnmapsVar.getRawRoot()).invoke(new QuadsOnmapFactory(), cards);
    }
    
    public override bool HasArity(int arity)
    {
        return (arity == 1);
    }
}
