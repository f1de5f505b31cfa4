/*
 * Builds filtered lists of candidate hands by composing Clojure functions from the
 * norsavel.poker-utils.combination namespaces. Each candidates class passes a small pattern
 * function and the cards to invoke-onmaps. It then keeps only the results for which a companion
 * predicate finds that the named combination functions return nothing. Pattern classes fix numeric
 * arguments for n-m-any-p, n-any-m or any-n. Predicate classes concatenate several combination
 * results and test them with empty?. Every class resolves its vars in a static constructor, reads
 * their roots on each call, and accepts exactly one argument.
 */
using clojure.lang;
#pragma warning disable 1591

/// <summary>
/// Predicate that is true for its argument only when full-houses and four-of-a-kind both yield
/// nothing. TwoPairCandidates uses it as its filter.
/// </summary>
public class NoFullHouseOrFourOfAKind : clojure.lang.AFunction {
    internal static Var Concat;
    internal static Var FourOfAKind;
    internal static Var IsEmpty;
    internal static Var FullHouses;

    /// <summary>
    /// RT.var interns each var by namespace and name once per class. The functions behind the vars
    /// are then fetched through these fields on every call, so a redefined root is picked up.
    /// </summary>
    static NoFullHouseOrFourOfAKind() {
        Concat = RT.var("clojure.core", "concat");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
    }

    public NoFullHouseOrFourOfAKind() {
        
    }

    /// <summary>
    /// Both combination functions run eagerly as arguments before concat. Concat treats a nil
    /// result as empty, and empty? only needs the first element of the joined sequence. So two
    /// empty results give true, while a single full house or four of a kind gives false. getRawRoot
    /// reads the root binding and ignores any thread-local binding.
    /// </summary>
    public override object invoke(object f) => ((IFn)IsEmpty.getRawRoot()).invoke(((IFn)Concat.getRawRoot()).invoke(((IFn)FullHouses.getRawRoot()).invoke(f), ((IFn)FourOfAKind.getRawRoot()).invoke(f)));

    /// <summary>
    /// Arity 1 is the only supported arity, matching the single invoke overload. Every other count
    /// is reported as unsupported.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Pattern function that TwoPairCandidates hands to invoke-onmaps.
/// </summary>
public class TwoTwoOneOnmapPattern : clojure.lang.AFunction {
    internal static Var NMAnyP;

    static TwoTwoOneOnmapPattern() {
        NMAnyP = RT.var("norsavel.poker-utils.combination.onmap", "n-m-any-p");
    }

    public TwoTwoOneOnmapPattern() {
        
    }

    /// <summary>
    /// The literals are boxed longs, Clojure's default integer type. n-m-any-p therefore receives f
    /// followed by 2, 2 and 1, in that order.
    /// </summary>
    public override object invoke(object f) => ((IFn)NMAnyP.getRawRoot()).invoke(f, 2L, 2L, 1L);

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Lists two-pair candidates. The 2, 2, 1 pattern is applied through invoke-onmaps, and any result
/// for which full-houses or four-of-a-kind returns something is dropped.
/// </summary>
public class TwoPairCandidates : clojure.lang.AFunction {
    internal static Var Concat;
    internal static Var InvokeOnmaps;
    internal static Var FourOfAKind;
    internal static Var Filter;
    internal static Var NMAnyP;
    internal static Var IsEmpty;
    internal static Var FullHouses;

    static TwoPairCandidates() {
        Concat = RT.var("clojure.core", "concat");
        InvokeOnmaps = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        Filter = RT.var("clojure.core", "filter");
        NMAnyP = RT.var("norsavel.poker-utils.combination.onmap", "n-m-any-p");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
    }

    public TwoPairCandidates() {
        
    }

    /// <summary>
    /// filter is lazy, so the predicate runs on each result of invoke-onmaps only as the returned
    /// sequence is consumed. A fresh predicate and pattern instance is created per call; neither
    /// has instance fields, so nothing carries over between calls.
    /// </summary>
    public override object invoke(object cards) => ((IFn)Filter.getRawRoot()).invoke(new NoFullHouseOrFourOfAKind(), ((IFn)InvokeOnmaps.getRawRoot()).invoke(new TwoTwoOneOnmapPattern(), cards));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Computes the same test as NoFullHouseOrFourOfAKind, but as a separate class used by
/// FullHouseCandidates. Changing one does not change the other.
/// </summary>
public class NoFourOfAKindOrFullHouse : clojure.lang.AFunction {
    internal static Var Concat;
    internal static Var FourOfAKind;
    internal static Var IsEmpty;
    internal static Var FullHouses;

    static NoFourOfAKindOrFullHouse() {
        Concat = RT.var("clojure.core", "concat");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
    }

    public NoFourOfAKindOrFullHouse() {
        
    }

    public override object invoke(object f) => ((IFn)IsEmpty.getRawRoot()).invoke(((IFn)Concat.getRawRoot()).invoke(((IFn)FullHouses.getRawRoot()).invoke(f), ((IFn)FourOfAKind.getRawRoot()).invoke(f)));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Pattern that FullHouseCandidates hands to invoke-onmaps. It calls n-any-m with 3 and then 2.
/// </summary>
public class ThreeTwoOnmapPattern : clojure.lang.AFunction {
    internal static Var NAnyM;

    static ThreeTwoOnmapPattern() {
        NAnyM = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
    }

    public ThreeTwoOnmapPattern() {
        
    }

    public override object invoke(object f) => ((IFn)NAnyM.getRawRoot()).invoke(f, 3L, 2L);

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Lists full-house candidates from invoke-onmaps with the 3, 2 pattern. It keeps only results for
/// which neither full-houses nor four-of-a-kind finds anything.
/// </summary>
public class FullHouseCandidates : clojure.lang.AFunction {
    internal static Var NAnyM;
    internal static Var Concat;
    internal static Var InvokeOnmaps;
    internal static Var FourOfAKind;
    internal static Var Filter;
    internal static Var IsEmpty;
    internal static Var FullHouses;

    static FullHouseCandidates() {
        NAnyM = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
        Concat = RT.var("clojure.core", "concat");
        InvokeOnmaps = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        Filter = RT.var("clojure.core", "filter");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
    }

    public FullHouseCandidates() {
        
    }

    /// <summary>
    /// Same pipeline shape as TwoPairCandidates.invoke; only the pattern and the predicate differ.
    /// </summary>
    public override object invoke(object cards) => ((IFn)Filter.getRawRoot()).invoke(new NoFourOfAKindOrFullHouse(), ((IFn)InvokeOnmaps.getRawRoot()).invoke(new ThreeTwoOnmapPattern(), cards));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Predicate that is true only when full-houses, two-pairs, three-of-a-kind and four-of-a-kind all
/// yield nothing for its argument.
/// </summary>
public class NoMadeHandRank : clojure.lang.AFunction {
    internal static Var Concat;
    internal static Var FourOfAKind;
    internal static Var ThreeOfAKind;
    internal static Var IsEmpty;
    internal static Var FullHouses;
    internal static Var TwoPairs;

    static NoMadeHandRank() {
        Concat = RT.var("clojure.core", "concat");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        ThreeOfAKind = RT.var("norsavel.poker-utils.combination", "three-of-a-kind");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
        TwoPairs = RT.var("norsavel.poker-utils.combination", "two-pairs");
    }

    public NoMadeHandRank() {
        
    }

    /// <summary>
    /// All four combination calls run before concat, whatever the earlier results are. So every
    /// test costs four calls, even when full-houses already finds a match.
    /// </summary>
    public override object invoke(object f) => ((IFn)IsEmpty.getRawRoot()).invoke(((IFn)Concat.getRawRoot()).invoke(((IFn)FullHouses.getRawRoot()).invoke(f), ((IFn)TwoPairs.getRawRoot()).invoke(f), ((IFn)ThreeOfAKind.getRawRoot()).invoke(f), ((IFn)FourOfAKind.getRawRoot()).invoke(f)));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Pattern for FullHouseCandidatesStrict. It reverses ThreeTwoOnmapPattern's arguments, passing 2
/// and then 3 to n-any-m.
/// </summary>
public class TwoThreeOnmapPattern : clojure.lang.AFunction {
    internal static Var NAnyM;

    static TwoThreeOnmapPattern() {
        NAnyM = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
    }

    public TwoThreeOnmapPattern() {
        
    }

    public override object invoke(object f) => ((IFn)NAnyM.getRawRoot()).invoke(f, 2L, 3L);

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Filters more tightly than FullHouseCandidates. A result from the 2, 3 pattern is kept only if it
/// also shows no two pairs and no three of a kind, besides no full house and no four of a kind.
/// </summary>
public class FullHouseCandidatesStrict : clojure.lang.AFunction {
    internal static Var NAnyM;
    internal static Var Concat;
    internal static Var InvokeOnmaps;
    internal static Var FourOfAKind;
    internal static Var ThreeOfAKind;
    internal static Var Filter;
    internal static Var IsEmpty;
    internal static Var FullHouses;
    internal static Var TwoPairs;

    static FullHouseCandidatesStrict() {
        NAnyM = RT.var("norsavel.poker-utils.combination.onmap", "n-any-m");
        Concat = RT.var("clojure.core", "concat");
        InvokeOnmaps = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        FourOfAKind = RT.var("norsavel.poker-utils.combination", "four-of-a-kind");
        ThreeOfAKind = RT.var("norsavel.poker-utils.combination", "three-of-a-kind");
        Filter = RT.var("clojure.core", "filter");
        IsEmpty = RT.var("clojure.core", "empty?");
        FullHouses = RT.var("norsavel.poker-utils.combination", "full-houses");
        TwoPairs = RT.var("norsavel.poker-utils.combination", "two-pairs");
    }

    public FullHouseCandidatesStrict() {
        
    }

    /// <summary>
    /// Suppose invoke-onmaps yields three results and only the second gives empty output from all
    /// four combination functions. The returned lazy sequence then holds just that second result.
    /// </summary>
    public override object invoke(object cards) => ((IFn)Filter.getRawRoot()).invoke(new NoMadeHandRank(), ((IFn)InvokeOnmaps.getRawRoot()).invoke(new TwoThreeOnmapPattern(), cards));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Predicate that is true when straights and flushes both yield nothing for its argument.
/// FlushOrStraightCandidates uses it as its final filter.
/// </summary>
public class NoStraightOrFlush : clojure.lang.AFunction {
    internal static Var Concat;
    internal static Var Flushes;
    internal static Var Straights;
    internal static Var IsEmpty;

    static NoStraightOrFlush() {
        Concat = RT.var("clojure.core", "concat");
        Flushes = RT.var("norsavel.poker-utils.combination", "flushes");
        Straights = RT.var("norsavel.poker-utils.combination", "straights");
        IsEmpty = RT.var("clojure.core", "empty?");
    }

    public NoStraightOrFlush() {
        
    }

    /// <summary>
    /// Straights is concatenated before flushes. Because both calls run first as arguments, their
    /// order does not change the boolean returned.
    /// </summary>
    public override object invoke(object f) => ((IFn)IsEmpty.getRawRoot()).invoke(((IFn)Concat.getRawRoot()).invoke(((IFn)Straights.getRawRoot()).invoke(f), ((IFn)Flushes.getRawRoot()).invoke(f)));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Predicate that compares count-om of an onmap with the count of what -nums-equal returns for that
/// onmap and 1.
/// </summary>
public class AllSameNumberCheck : clojure.lang.AFunction {
    internal static Var NumsEqual;
    internal static Var Equal;
    internal static Var CountOm;
    internal static Var Count;

    static AllSameNumberCheck() {
        NumsEqual = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");
        Equal = RT.var("clojure.core", "=");
        CountOm = RT.var("norsavel.poker-utils.combination.onmap", "count-om");
        Count = RT.var("clojure.core", "count");
    }

    public AllSameNumberCheck() {
        
    }

    /// <summary>
    /// The two counts are compared with clojure.core/=, so the result is a boolean. For example,
    /// counts of 5 and 5 give true, while 5 and 4 give false.
    /// </summary>
    public override object invoke(object om) => ((IFn)Equal.getRawRoot()).invoke(((IFn)CountOm.getRawRoot()).invoke(om), RT.count(((IFn)NumsEqual.getRawRoot()).invoke(om, 1L)));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Pattern that FlushOrStraightCandidates hands to invoke-onmaps. It takes the groups any-n builds
/// from the onmap with 5 and keeps those that AllSameNumberCheck accepts.
/// </summary>
public class OnmapMetadataKeys : clojure.lang.AFunction {
    internal static Keyword StartLine;
    internal static Keyword SourceSpan;
    internal static Keyword EndColumn;
    internal static Keyword Column;
    internal static Keyword Line;
    internal static Keyword EndLine;
    internal static Keyword StartColumn;
    internal static Var NumsEqual;
    internal static Var Equal;
    internal static Var Filter;
    internal static Var CountOm;
    internal static Var Count;
    internal static Var AnyN;

    static OnmapMetadataKeys() {
        StartLine = Keyword.intern(null, "start-line");
        SourceSpan = Keyword.intern(null, "source-span");
        EndColumn = Keyword.intern(null, "end-column");
        Column = Keyword.intern(null, "column");
        Line = Keyword.intern(null, "line");
        EndLine = Keyword.intern(null, "end-line");
        StartColumn = Keyword.intern(null, "start-column");
        NumsEqual = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");
        Equal = RT.var("clojure.core", "=");
        Filter = RT.var("clojure.core", "filter");
        CountOm = RT.var("norsavel.poker-utils.combination.onmap", "count-om");
        Count = RT.var("clojure.core", "count");
        AnyN = RT.var("norsavel.poker-utils.combination.onmap", "any-n");
    }

    public OnmapMetadataKeys() {
        
    }

    /// <summary>
    /// Any 5 nums of the onmap, all different.
    /// </summary>
    public override object invoke(object om) => ((IFn)Filter.getRawRoot()).invoke(new AllSameNumberCheck(), ((IFn)AnyN.getRawRoot()).invoke(om, 5L));

    /// <summary>
    /// The pattern is always called with a single onmap, so only arity 1 is accepted here.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}

/// <summary>
/// Lists flush or straight candidates. OnmapMetadataKeys builds groups of five for each onmap, and
/// only results for which straights and flushes both find nothing are kept.
/// </summary>
public class FlushOrStraightCandidates : clojure.lang.AFunction {
    internal static Keyword StartLine;
    internal static Keyword SourceSpan;
    internal static Keyword EndColumn;
    internal static Keyword Column;
    internal static Keyword Line;
    internal static Keyword EndLine;
    internal static Keyword StartColumn;
    internal static Var Concat;
    internal static Var InvokeOnmaps;
    internal static Var Flushes;
    internal static Var Straights;
    internal static Var NumsEqual;
    internal static Var Equal;
    internal static Var Filter;
    internal static Var CountOm;
    internal static Var Count;
    internal static Var AnyN;
    internal static Var IsEmpty;

    static FlushOrStraightCandidates() {
        StartLine = Keyword.intern(null, "start-line");
        SourceSpan = Keyword.intern(null, "source-span");
        EndColumn = Keyword.intern(null, "end-column");
        Column = Keyword.intern(null, "column");
        Line = Keyword.intern(null, "line");
        EndLine = Keyword.intern(null, "end-line");
        StartColumn = Keyword.intern(null, "start-column");
        Concat = RT.var("clojure.core", "concat");
        InvokeOnmaps = RT.var("norsavel.poker-utils.combination", "invoke-onmaps");
        Flushes = RT.var("norsavel.poker-utils.combination", "flushes");
        Straights = RT.var("norsavel.poker-utils.combination", "straights");
        NumsEqual = RT.var("norsavel.poker-utils.combination.onmap", "-nums-equal");
        Equal = RT.var("clojure.core", "=");
        Filter = RT.var("clojure.core", "filter");
        CountOm = RT.var("norsavel.poker-utils.combination.onmap", "count-om");
        Count = RT.var("clojure.core", "count");
        AnyN = RT.var("norsavel.poker-utils.combination.onmap", "any-n");
        IsEmpty = RT.var("clojure.core", "empty?");
    }

    public FlushOrStraightCandidates() {
        
    }

    /// <summary>
    /// Two lazy filters are nested here. OnmapMetadataKeys returns a filter over any-n's groups of
    /// five, and that filter is evaluated inside invoke-onmaps. The outer filter then applies
    /// NoStraightOrFlush to each result of invoke-onmaps, but only as the caller walks the returned
    /// sequence.
    /// </summary>
    public override object invoke(object cards) => ((IFn)Filter.getRawRoot()).invoke(new NoStraightOrFlush(), ((IFn)InvokeOnmaps.getRawRoot()).invoke(new OnmapMetadataKeys(), cards));

    public override bool HasArity(int arity) {
        if (arity != 1) return false;
        return true;
    }
}
