/*
 * Defines Clojure function objects that turn possible card-play moves into concrete moves, rank
 * them and drop weaker duplicates, and binds them as the roots of vars in the nornerio.gd
 * namespace. instantiate-moves (MoveInstantiator) keeps each possible move that CardsTypeMatcher
 * accepts for the hand. It orders the survivors with sort-moves, which ranks them strongest first
 * by PlayStrengthFunction's key. OptionalLargerFilter then calls retain-larger-moves
 * (LargerMoveRetainer reducing with CombiGrouper) if the rules ask for it, and sort-cards-in-move
 * is mapped over the result. Vars are dereferenced with getRawRoot at call time, so the eval
 * methods that bind sort-moves and retain-larger-moves must run before instantiate-moves is
 * called. The last eval makes advance a multimethod that dispatches on a move's :act.
 */
using System.Collections;

using clojure.lang;

/// <summary>
/// One-argument key function for sort-by. It maps a move to a sort key: 0 for moves whose :act is
/// not :play, otherwise the strength-order point of the first combination that cards-&gt;combis
/// builds from the move's cards under the rules field.
/// </summary>
public class PlayStrengthFunction : AFunction
{
    /// <summary>
    /// Keywords and vars are resolved once in the static constructor. Vars are dereferenced with
    /// getRawRoot on every call, so rebinding a var root later changes what invoke runs.
    /// </summary>
    internal static Keyword ReplaceKey;
    internal static Keyword ActKey;
    internal static Keyword CombiTypeKey;
    internal static Keyword CardsKey;
    internal static Keyword PlayKey;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var StrengthVar;
    internal static Var StrengthOrderPointVar;
    internal static Var IsSeqVar;
    internal static Var FirstVar;
    internal static Var CardsToCombisVar;
    /// <summary>
    /// Rules map set by SortMovesFunction before the instance is used. It is passed as the first
    /// argument to cards-&gt;combis and is null if never set.
    /// </summary>
    internal object rules;

    static PlayStrengthFunction()
    {
        ReplaceKey = (Keyword)RT.keyword((string)null, "replace");
        ActKey = (Keyword)RT.keyword((string)null, "act");
        CombiTypeKey = (Keyword)RT.keyword((string)null, "combi-type");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        PlayKey = (Keyword)RT.keyword((string)null, "play");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        StrengthVar = RT.var("nornerio.gd.combination", "-strength");
        StrengthOrderPointVar = RT.var("nornerio.gd.combination", "strength-order-point");
        IsSeqVar = RT.var("clojure.core", "seq?");
        FirstVar = RT.var("clojure.core", "first");
        CardsToCombisVar = RT.var("nornerio.gd.combination", "cards->combis");
    }

    public PlayStrengthFunction()
    {
    }

    /// <summary>
    /// A move may arrive either as a map or as a seq of alternating keys and values, as
    /// keyword-argument destructuring allows. The seq form is turned into a hash map before any
    /// lookup.
    /// </summary>
    public override object invoke(object move)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(move);
        object moveMap;
        if (!RT.booleanCast(isSeq))
        {
            moveMap = move;
        }
        else
        {
            // The seq is read as key/value pairs, so (:act :play :cards [3 3]) becomes {:act
            // :play, :cards [3 3]}.
            moveMap = PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((object)(ISeq)move));
        }
        object act = RT.get(moveMap, (object)ActKey);
        object combiType = RT.get(moveMap, (object)CombiTypeKey);
        object cards = RT.get(moveMap, (object)CardsKey);
        object replace = RT.get(moveMap, (object)ReplaceKey);
        // Uses clojure.core/=, so only the :play keyword matches. A nil or missing :act gives
        // false.
        object isPlay = ((IFn)EqualVar.getRawRoot()).invoke(act, (object)PlayKey);
        object sortKey;
        if (!RT.booleanCast(isPlay))
        {
            // Every non-play move gets the same long 0 key. Whether these moves end up above or
            // below plays depends on the points that strength-order-point returns for plays.
            sortKey = (object)0L;
        }
        else
        {
            // cards->combis receives the rules, the cards, a one-element vector holding the move's
            // combi type, and the move's :replace value. Only the first combination it returns is
            // scored, first by -strength and then by strength-order-point. If it returns an empty
            // seq, first yields nil and that nil is what -strength receives.
            sortKey = ((IFn)StrengthOrderPointVar.getRawRoot()).invoke(((IFn)StrengthVar.getRawRoot()).invoke(((IFn)FirstVar.getRawRoot()).invoke(((IFn)CardsToCombisVar.getRawRoot()).invoke(this.rules, cards, (object)RT.vector(new object[] { combiType }), replace))));
        }
        return sortKey;
    }

    /// <summary>
    /// Reports arity 1 only, matching the single invoke override.
    /// </summary>
    public override bool HasArity(int i)
    {
        if (i != 1)
            return false;
        return true;
    }
}

/// <summary>
/// Function bound to sort-moves. It orders moves by PlayStrengthFunction's key, highest key first.
/// </summary>
public class SortMovesFunction : AFunction
{
    /// <summary>
    /// The line, column and span keywords are used only to build the metadata map attached to the
    /// key function.
    /// </summary>
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword ReplaceKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ActKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword CombiTypeKey;
    internal static Keyword CardsKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword PlayKey;
    internal static Var SortByVar;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var StrengthVar;
    internal static Var StrengthOrderPointVar;
    internal static Var IsSeqVar;
    internal static Var ReverseVar;
    internal static Var FirstVar;
    internal static Var CardsToCombisVar;

    static SortMovesFunction()
    {
        StartLineKey = (Keyword)RT.keyword((string)null, "start-line");
        SourceSpanKey = (Keyword)RT.keyword((string)null, "source-span");
        ReplaceKey = (Keyword)RT.keyword((string)null, "replace");
        EndColumnKey = (Keyword)RT.keyword((string)null, "end-column");
        ActKey = (Keyword)RT.keyword((string)null, "act");
        ColumnKey = (Keyword)RT.keyword((string)null, "column");
        LineKey = (Keyword)RT.keyword((string)null, "line");
        CombiTypeKey = (Keyword)RT.keyword((string)null, "combi-type");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        EndLineKey = (Keyword)RT.keyword((string)null, "end-line");
        StartColumnKey = (Keyword)RT.keyword((string)null, "start-column");
        PlayKey = (Keyword)RT.keyword((string)null, "play");
        SortByVar = RT.var("clojure.core", "sort-by");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        StrengthVar = RT.var("nornerio.gd.combination", "-strength");
        StrengthOrderPointVar = RT.var("nornerio.gd.combination", "strength-order-point");
        IsSeqVar = RT.var("clojure.core", "seq?");
        ReverseVar = RT.var("clojure.core", "reverse");
        FirstVar = RT.var("clojure.core", "first");
        CardsToCombisVar = RT.var("nornerio.gd.combination", "cards->combis");
    }

    public SortMovesFunction()
    {
    }

    /// <summary>
    /// sort-by sorts ascending by compare, and reverse then flips the result into descending order.
    /// Example: keys 3, 0, 7 sort to 0, 3, 7 and come back as 7, 3, 0.
    /// </summary>
    public override object invoke(object rules, object moves)
    {
        IFn reverse = (IFn)ReverseVar.getRawRoot();
        IFn sortBy = (IFn)SortByVar.getRawRoot();
        // A fresh key function is built on every call and given this call's rules through its
        // field, so concurrent calls with different rules do not share state.
        PlayStrengthFunction by = new PlayStrengthFunction();
        by.rules = rules;
        // withMeta only attaches a source-position map to the key function and does not affect
        // ordering. The result of reverse is a seq, not a vector.
        return reverse.invoke(sortBy.invoke((object)((IObj)by).withMeta(RT.mapUniqueKeys(LineKey, (object)580, ColumnKey, (object)17, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, (object)580, StartColumnKey, (object)17, EndLineKey, (object)586, EndColumnKey, (object)23))), moves));
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Reducing step for retain-larger-moves. The accumulator is a two-element vector [seen kept]: seen
/// is a set of [card-set combi-type] pairs already taken, and kept is a vector of retained moves in
/// input order.
/// </summary>
public class CombiGrouper : AFunction
{
    internal static Keyword ActKey;
    internal static Keyword CombiTypeKey;
    internal static Keyword CardsKey;
    internal static Keyword PlayKey;
    internal static Var ConjVar;
    internal static Var SetVar;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;

    static CombiGrouper()
    {
        ActKey = (Keyword)RT.keyword((string)null, "act");
        CombiTypeKey = (Keyword)RT.keyword((string)null, "combi-type");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        PlayKey = (Keyword)RT.keyword((string)null, "play");
        ConjVar = RT.var("clojure.core", "conj");
        SetVar = RT.var("clojure.core", "set");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }

    public CombiGrouper()
    {
    }

    /// <summary>
    /// Returns a new accumulator vector each time and never mutates the incoming one.
    /// </summary>
    public APersistentVector invokeTyped(object accumulator, object move)
    {
        // nth is given a nil default, so a shorter accumulator yields nil instead of throwing.
        object seen = ((IFn)NthVar.getRawRoot()).invoke(accumulator, (object)0L, (object)null);
        object kept = ((IFn)NthVar.getRawRoot()).invoke(accumulator, (object)1L, (object)null);
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(move);
        // Same seq-to-map conversion as in PlayStrengthFunction. kept receives the converted map,
        // not the original seq.
        object moveMap = RT.booleanCast(isSeq) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((object)(ISeq)move)) : move;
        object act = RT.get(moveMap, (object)ActKey);
        object cards = RT.get(moveMap, (object)CardsKey);
        object combiType = RT.get(moveMap, (object)CombiTypeKey);
        object isPlay = ((IFn)EqualVar.getRawRoot()).invoke(act, (object)PlayKey);
        // Moves whose :act is not :play are always appended to kept and never recorded in seen.
        if (!RT.booleanCast(isPlay))
            return (APersistentVector)RT.vector(new object[] { seen, ((IFn)ConjVar.getRawRoot()).invoke(kept, moveMap) });
        // Cards become a set, so card order and repeated cards are ignored. [3 5 5] and [5 3] both
        // give #{3 5} and count as one group when the combi type also matches.
        object cardSet = ((IFn)SetVar.getRawRoot()).invoke(cards);
        // seen is a persistent set called as a function: it returns the pair if present, else nil.
        object found = ((IFn)seen).invoke((object)RT.vector(new object[] { cardSet, combiType }));
        // First play seen for this pair: record the pair and keep the move. Since the input is
        // expected to be sorted strongest first, this is the strongest move of its group.
        if (!RT.booleanCast(found))
            return (APersistentVector)RT.vector(new object[] { ((IFn)ConjVar.getRawRoot()).invoke(seen, (object)RT.vector(new object[] { cardSet, combiType })), ((IFn)ConjVar.getRawRoot()).invoke(kept, moveMap) });
        // A later play whose pair is already in seen is dropped, and the accumulator is returned
        // unchanged.
        return (APersistentVector)RT.vector(new object[] { seen, kept });
    }

    /// <summary>
    /// Untyped entry point used by reduce; it delegates to invokeTyped.
    /// </summary>
    public override object invoke(object accumulator, object move)
    {
        return this.invokeTyped(accumulator, move);
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Bound to retain-larger-moves. It reduces the moves with CombiGrouper starting from [empty set,
/// empty vector] and returns the kept vector, which is the last element of the final pair.
/// </summary>
public class LargerMoveRetainer : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ActKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword CombiTypeKey;
    internal static Keyword CardsKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword PlayKey;
    internal static Var ConjVar;
    internal static Var ReduceVar;
    internal static Var SetVar;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var LastVar;

    static LargerMoveRetainer()
    {
        StartLineKey = (Keyword)RT.keyword((string)null, "start-line");
        SourceSpanKey = (Keyword)RT.keyword((string)null, "source-span");
        EndColumnKey = (Keyword)RT.keyword((string)null, "end-column");
        ActKey = (Keyword)RT.keyword((string)null, "act");
        ColumnKey = (Keyword)RT.keyword((string)null, "column");
        LineKey = (Keyword)RT.keyword((string)null, "line");
        CombiTypeKey = (Keyword)RT.keyword((string)null, "combi-type");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        EndLineKey = (Keyword)RT.keyword((string)null, "end-line");
        StartColumnKey = (Keyword)RT.keyword((string)null, "start-column");
        PlayKey = (Keyword)RT.keyword((string)null, "play");
        ConjVar = RT.var("clojure.core", "conj");
        ReduceVar = RT.var("clojure.core", "reduce");
        SetVar = RT.var("clojure.core", "set");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        LastVar = RT.var("clojure.core", "last");
    }

    public LargerMoveRetainer()
    {
    }

    public override object invoke(object moves)
    {
        // Example: play A with :cards [1 2] and :combi-type :pair, then play B with :cards [2 1]
        // and :pair, then a move whose :act is not :play. A is kept, B is dropped because #{1 2}
        // with :pair is already seen, and the third move is kept, giving [A third]. Empty moves
        // returns the initial pair unchanged, so the result is an empty vector.
        return ((IFn)LastVar.getRawRoot()).invoke(((IFn)ReduceVar.getRawRoot()).invoke((object)((IObj)new CombiGrouper()).withMeta(RT.mapUniqueKeys(LineKey, (object)595, ColumnKey, (object)17, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, (object)595, StartColumnKey, (object)17, EndLineKey, (object)602, EndColumnKey, (object)63))), (object)RT.vector(new object[] { PersistentHashSet.EMPTY, PersistentVector.EMPTY }), moves));
    }

    public override bool HasArity(int i)
    {
        if (i != 1)
            return false;
        return true;
    }
}

/// <summary>
/// Runs retain-larger-moves only when the rules map has a truthy :only-larger-combi? entry;
/// otherwise it returns the moves untouched.
/// </summary>
public class OptionalLargerFilter : AFunction
{
    internal static Keyword OnlyLargerCombiKey;
    internal static Var RetainLargerMovesVar;
    /// <summary>
    /// Rules map set by MoveInstantiator before the filter is used.
    /// </summary>
    internal object rules;

    static OptionalLargerFilter()
    {
        OnlyLargerCombiKey = (Keyword)RT.keyword((string)null, "only-larger-combi?");
        RetainLargerMovesVar = RT.var("nornerio.gd", "retain-larger-moves");
    }

    public OptionalLargerFilter()
    {
    }

    public override object invoke(object moves)
    {
        // A keyword called as a function performs a map lookup. Null rules give nil, so the filter
        // is skipped.
        object onlyLarger = ((IFn)OnlyLargerCombiKey).invoke(this.rules);
        // retain-larger-moves is resolved at call time. When the filter applies, the result is a
        // vector; otherwise the input seq is passed through as is.
        return RT.booleanCast(onlyLarger) ? ((IFn)RetainLargerMovesVar.getRawRoot()).invoke(moves) : moves;
    }

    public override bool HasArity(int i)
    {
        if (i != 1)
            return false;
        return true;
    }
}

/// <summary>
/// keep function used by instantiate-moves. It returns a concrete move for a possible move, or nil
/// to drop it. The cards, UniversalCards and CardSet fields are set by MoveInstantiator before the
/// first call.
/// </summary>
public class CardsTypeMatcher : AFunction
{
    internal static Keyword CardsTypeKey;
    internal static Keyword CardsKey;
    internal static Keyword MatchKey;
    internal static Keyword CardsCondKey;
    internal static Var MatchTypeToEnumTypeVar;
    internal static Var ContainsVar;
    internal static Var SetVar;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var IsSeqVar;
    internal static Var MergeVar;
    internal static Var DissocVar;
    internal object cards;
    internal object UniversalCards;
    /// <summary>
    /// The hand as a set, compared with the card set of each already-enumerated move.
    /// </summary>
    internal object CardSet;

    static CardsTypeMatcher()
    {
        CardsTypeKey = (Keyword)RT.keyword((string)null, "cards-type");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        MatchKey = (Keyword)RT.keyword((string)null, "match");
        CardsCondKey = (Keyword)RT.keyword((string)null, "cards-cond");
        MatchTypeToEnumTypeVar = RT.var("nornerio.gd.combination", "match-type->enum-type");
        ContainsVar = RT.var("clojure.core", "contains?");
        SetVar = RT.var("clojure.core", "set");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        IsSeqVar = RT.var("clojure.core", "seq?");
        MergeVar = RT.var("clojure.core", "merge");
        DissocVar = RT.var("clojure.core", "dissoc");
    }

    public CardsTypeMatcher()
    {
    }

    public override object invoke(object possibleMove)
    {
        object result;
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(possibleMove);
        object move = RT.booleanCast(isSeq) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((object)(ISeq)possibleMove)) : possibleMove;
        object cardsType = RT.get(move, (object)CardsTypeKey);
        // A :cards-type of :match marks a pattern move that must be resolved against the hand. Any
        // other value, including a missing one, is treated as an already-enumerated move.
        object isMatch = ((IFn)EqualVar.getRawRoot()).invoke(cardsType, (object)MatchKey);
        if (!RT.booleanCast(isMatch))
        {
            // An enumerated move survives only if it has a :cards entry whose set equals the whole
            // hand set. Example: hand [4 4 9] gives #{4 9}, so :cards [9 4] matches and :cards [4]
            // does not.
            object hasCards = ((IFn)ContainsVar.getRawRoot()).invoke(move, (object)CardsKey);
            // When :cards is absent, contains? returns false, sameCards takes that false value,
            // and the move is dropped.
            object sameCards = !RT.booleanCast(hasCards) ? hasCards : ((IFn)EqualVar.getRawRoot()).invoke(this.CardSet, ((IFn)SetVar.getRawRoot()).invoke(((IFn)CardsKey).invoke(move)));
            if (RT.booleanCast(sameCards))
                result = move;
            else
                result = null;
        }
        else
        {
            // match-type->enum-type receives the hand, the pattern move and the universal cards. A
            // falsy result means the pattern cannot be met, and the move is dropped.
            object enumType = ((IFn)MatchTypeToEnumTypeVar.getRawRoot()).invoke(this.cards, move, this.UniversalCards);
            if (!RT.booleanCast(enumType))
            {
                result = null;
            }
            else
            {
                // On a match, the pattern keys :cards-type and :cards-cond are removed and the
                // returned map is merged over the rest, so its entries win on any shared key.
                result = ((IFn)MergeVar.getRawRoot()).invoke(((IFn)DissocVar.getRawRoot()).invoke(move, (object)CardsTypeKey, (object)CardsCondKey), enumType);
            }
        }
        return result;
    }

    public override bool HasArity(int i)
    {
        if (i != 1)
            return false;
        return true;
    }
}

/// <summary>
/// Bound to instantiate-moves. It takes the rules, the possible moves and the hand, and returns
/// concrete moves for that hand.
/// </summary>
public class MoveInstantiator : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword CardsTypeKey;
    internal static Keyword LineKey;
    internal static Keyword CardsKey;
    internal static Keyword OnlyLargerCombiKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword MatchKey;
    internal static Keyword CardsCondKey;
    internal static Var MatchTypeToEnumTypeVar;
    internal static Var ContainsVar;
    internal static Var SortCardsInMoveVar;
    internal static Var FindUniversalCardsVar;
    internal static Var RetainLargerMovesVar;
    internal static Var SetVar;
    internal static Var KeepVar;
    internal static Var SeqVar;
    internal static Var EqualVar;
    internal static Var MapVar;
    internal static Var IsSeqVar;
    internal static Var SortMovesVar;
    internal static Var MergeVar;
    internal static Var DissocVar;

    static MoveInstantiator()
    {
        StartLineKey = (Keyword)RT.keyword((string)null, "start-line");
        SourceSpanKey = (Keyword)RT.keyword((string)null, "source-span");
        EndColumnKey = (Keyword)RT.keyword((string)null, "end-column");
        ColumnKey = (Keyword)RT.keyword((string)null, "column");
        CardsTypeKey = (Keyword)RT.keyword((string)null, "cards-type");
        LineKey = (Keyword)RT.keyword((string)null, "line");
        CardsKey = (Keyword)RT.keyword((string)null, "cards");
        OnlyLargerCombiKey = (Keyword)RT.keyword((string)null, "only-larger-combi?");
        EndLineKey = (Keyword)RT.keyword((string)null, "end-line");
        StartColumnKey = (Keyword)RT.keyword((string)null, "start-column");
        MatchKey = (Keyword)RT.keyword((string)null, "match");
        CardsCondKey = (Keyword)RT.keyword((string)null, "cards-cond");
        MatchTypeToEnumTypeVar = RT.var("nornerio.gd.combination", "match-type->enum-type");
        ContainsVar = RT.var("clojure.core", "contains?");
        SortCardsInMoveVar = RT.var("nornerio.gd", "sort-cards-in-move");
        FindUniversalCardsVar = RT.var("nornerio.gd.combination", "find-universal-cards");
        RetainLargerMovesVar = RT.var("nornerio.gd", "retain-larger-moves");
        SetVar = RT.var("clojure.core", "set");
        KeepVar = RT.var("clojure.core", "keep");
        SeqVar = RT.var("clojure.core", "seq");
        EqualVar = RT.var("clojure.core", "=");
        MapVar = RT.var("clojure.core", "map");
        IsSeqVar = RT.var("clojure.core", "seq?");
        SortMovesVar = RT.var("nornerio.gd", "sort-moves");
        MergeVar = RT.var("clojure.core", "merge");
        DissocVar = RT.var("clojure.core", "dissoc");
    }

    public MoveInstantiator()
    {
    }

    public override object invoke(object rules, object possibleMoves, object cards)
    {
        // The hand set and the universal cards are computed once per call and shared by every
        // matcher invocation.
        object cardSet = ((IFn)SetVar.getRawRoot()).invoke(cards);
        object universalCards = ((IFn)FindUniversalCardsVar.getRawRoot()).invoke(rules, cards);
        // The filter holds this call's rules in its field so that it can read :only-larger-combi?.
        OptionalLargerFilter gd = new OptionalLargerFilter();
        gd.rules = rules;
        IObj larger = ((IObj)gd).withMeta(RT.mapUniqueKeys(LineKey, (object)611, ColumnKey, (object)17, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, (object)611, StartColumnKey, (object)17, EndLineKey, (object)613, EndColumnKey, (object)37)));
        IFn map = (IFn)MapVar.getRawRoot();
        // The sort-cards-in-move root is passed to map, which invokes it on each move.
        object sortCards = SortCardsInMoveVar.getRawRoot();
        IFn filter = (IFn)larger;
        // The sort-moves root is read here, so the var must already be bound by gd_expr_47.eval.
        IFn sortMoves = (IFn)SortMovesVar.getRawRoot();
        IFn keep = (IFn)KeepVar.getRawRoot();
        // A fresh matcher per call holds this call's hand, universal cards and hand set.
        CardsTypeMatcher matcher = new CardsTypeMatcher();
        matcher.cards = cards;
        matcher.UniversalCards = universalCards;
        matcher.CardSet = cardSet;
        object instantiate = ((IObj)matcher).withMeta(RT.mapUniqueKeys(LineKey, (object)615, ColumnKey, (object)17, SourceSpanKey, RT.mapUniqueKeys(StartLineKey, (object)615, StartColumnKey, (object)17, EndLineKey, (object)620, EndColumnKey, (object)29)));
        // Steps run innermost first. keep drops moves that the matcher maps to nil, then
        // sort-moves orders the rest strongest first. The optional filter then drops weaker
        // duplicates and relies on that order. Finally map applies sort-cards-in-move to each
        // move, lazily, as the result is consumed.
        return map.invoke(sortCards, filter.invoke(sortMoves.invoke(rules, keep.invoke(instantiate, possibleMoves))));
    }

    public override bool HasArity(int i)
    {
        if (i != 3)
            return false;
        return true;
    }
}

/// <summary>
/// Dispatch function for the advance multimethod. It ignores the state argument and returns the
/// move's :act value.
/// </summary>
public class MoveActionSelector : AFunction
{
    internal static Keyword ActKey;

    static MoveActionSelector()
    {
        ActKey = (Keyword)RT.keyword((string)null, "act");
    }

    public MoveActionSelector()
    {
    }

    public override object invoke(object _state, object move)
    {
        // Keyword lookup on the move. A missing :act gives nil, which is then used as the dispatch
        // value.
        return ((IFn)ActKey).invoke(move);
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
            return false;
        return true;
    }
}

namespace a
{
    /// <summary>
    /// Binds sort-moves to a new SortMovesFunction and sets the var's metadata: argument list, doc
    /// string and source position.
    /// </summary>
    public static class gd_expr_47
    {
        public static void eval()
        {
            Var var = RT.var("nornerio.gd", "sort-moves");
            // bindRoot replaces any earlier root, so running eval again installs a fresh instance.
            // instantiate-moves reads the root on each call and picks up the change.
            var.bindRoot((object)new SortMovesFunction());
            // setMeta replaces the var's whole metadata map rather than merging into it.
            var.setMeta(RT.mapUniqueKeys(
                RT.keyword((string)null, "arglists"), PersistentList.create((IList)new object[] { RT.vector(new object[] { Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "moves") }) }),
                RT.keyword((string)null, "doc"), "对一组枚举型move进行排序，按牌型组合的强度大小从大到小排序，只对有牌型组合的:play动作做排序",
                RT.keyword((string)null, "source-span"), RT.mapUniqueKeys(RT.keyword((string)null, "start-line"), (object)577, RT.keyword((string)null, "start-column"), (object)2, RT.keyword((string)null, "end-line"), (object)588, RT.keyword((string)null, "end-column"), (object)16),
                RT.keyword((string)null, "column"), (object)2,
                RT.keyword((string)null, "line"), (object)577,
                RT.keyword((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }

    /// <summary>
    /// Binds retain-larger-moves to a new LargerMoveRetainer; this must run before
    /// instantiate-moves is called with :only-larger-combi? set.
    /// </summary>
    public static class gd_expr_48
    {
        public static void eval()
        {
            Var var = RT.var("nornerio.gd", "retain-larger-moves");
            // The retainer expects its input already sorted strongest first, which
            // instantiate-moves ensures by calling sort-moves before the filter.
            var.bindRoot((object)new LargerMoveRetainer());
            var.setMeta(RT.mapUniqueKeys(
                RT.keyword((string)null, "arglists"), PersistentList.create((IList)new object[] { RT.vector(new object[] { Symbol.intern((string)null, "moves") }) }),
                RT.keyword((string)null, "doc"), "一组枚举型move中，同一组牌里包含有万能牌，形成同一牌型的多种combi时，保留最大的一个combi所属的move\n  只对有牌型组合的:play动作move做处理，:play以外的动作move全部保留\n  约定传入参数moves已经是按牌型组合强度从大到小排序好的",
                RT.keyword((string)null, "source-span"), RT.mapUniqueKeys(RT.keyword((string)null, "start-line"), (object)590, RT.keyword((string)null, "start-column"), (object)2, RT.keyword((string)null, "end-line"), (object)604, RT.keyword((string)null, "end-column"), (object)14),
                RT.keyword((string)null, "column"), (object)2,
                RT.keyword((string)null, "line"), (object)590,
                RT.keyword((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }

    /// <summary>
    /// Binds instantiate-moves to a new MoveInstantiator with a three-argument arglist.
    /// </summary>
    public static class gd_expr_49
    {
        public static void eval()
        {
            Var var = RT.var("nornerio.gd", "instantiate-moves");
            // The instance holds no state; every call builds its own matcher and filter.
            var.bindRoot((object)new MoveInstantiator());
            var.setMeta(RT.mapUniqueKeys(
                RT.keyword((string)null, "arglists"), PersistentList.create((IList)new object[] { RT.vector(new object[] { Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "possible-moves"), Symbol.intern((string)null, "cards") }) }),
                RT.keyword((string)null, "doc"), "给定一组牌和可能的出牌组合，返回符合条件的枚举型move，包括possible-moves中符合条件的枚举型move和符合条件的匹配型move转化为枚举型的move",
                RT.keyword((string)null, "source-span"), RT.mapUniqueKeys(RT.keyword((string)null, "start-line"), (object)606, RT.keyword((string)null, "start-column"), (object)2, RT.keyword((string)null, "end-line"), (object)623, RT.keyword((string)null, "end-column"), (object)37),
                RT.keyword((string)null, "column"), (object)2,
                RT.keyword((string)null, "line"), (object)606,
                RT.keyword((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }

    /// <summary>
    /// Makes advance a multimethod that dispatches on the move's :act, in the manner of defmulti.
    /// </summary>
    public static class gd_expr_50
    {
        public static void eval()
        {
            Var var = RT.var("nornerio.gd", "advance");
            // Metadata is set first, whether or not a new MultiFn is created below.
            var.setMeta(RT.mapUniqueKeys(
                RT.keyword((string)null, "doc"), "牌局向前演进一步，根据动作分别处理，返回新的游戏状态",
                RT.keyword((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
            // A new MultiFn is created only when the var has no root or its root is not already a
            // MultiFn. An existing MultiFn is kept, so methods already registered on it survive a
            // second run of eval.
            bool hasRoot = var.hasRoot();
            if (!(hasRoot ? ((IDeref)var).deref() is MultiFn : hasRoot))
            {
                Var advance = RT.var("nornerio.gd", "advance");
                IFn dispatch = (IFn)((IObj)new MoveActionSelector()).withMeta(RT.mapUniqueKeys(
                    RT.keyword((string)null, "line"), (object)627,
                    RT.keyword((string)null, "column"), (object)12,
                    RT.keyword((string)null, "source-span"), RT.mapUniqueKeys(RT.keyword((string)null, "start-line"), (object)627, RT.keyword((string)null, "start-column"), (object)12, RT.keyword((string)null, "end-line"), (object)627, RT.keyword((string)null, "end-column"), (object)41)));
                // The MultiFn uses :default as its default dispatch value and the global hierarchy
                // for isa? checks. It starts with no methods registered.
                advance.bindRoot((object)new MultiFn("advance", dispatch, (object)RT.keyword((string)null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));
                // Metadata is set again after binding the new root.
                advance.setMeta(RT.mapUniqueKeys(
                    RT.keyword((string)null, "doc"), "牌局向前演进一步，根据动作分别处理，返回新的游戏状态",
                    RT.keyword((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
            }
        }
    }
}
