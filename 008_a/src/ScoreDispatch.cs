/*
 * Builds the :score end test for a meta-game. invokeTyped turns properties into a map, reads
 * :target, and returns a new TotalRoundsCheck holding it, with source-position metadata attached.
 * core_expr_4 registers an instance under :score in the mk-end? multimethod, which reaches it
 * through the one-argument invoke. The predicate it returns later compares the target with the
 * extreme value among the score's round totals.
 */
using clojure.lang;
using Magic;

public class ScoreDispatch : AFunction, Function<IObj, object>
{
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword TotalKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Keyword TargetKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Var MaxVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var ApplyVar;
    internal static clojure.lang.Var MinVar;
    internal static clojure.lang.Var GetInVar;

    static ScoreDispatch()
    {
        StartLineKeyword = clojure.lang.Keyword.intern((string) null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern((string) null, "source-span");
        EndColumnKeyword = clojure.lang.Keyword.intern((string) null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern((string) null, "column");
        TotalKeyword = clojure.lang.Keyword.intern((string) null, "total");
        LineKeyword = clojure.lang.Keyword.intern((string) null, "line");
        EndLineKeyword = clojure.lang.Keyword.intern((string) null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern((string) null, "start-column");
        TargetKeyword = clojure.lang.Keyword.intern((string) null, "target");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        MaxVar = clojure.lang.RT.var("clojure.core", "max");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        ApplyVar = clojure.lang.RT.var("clojure.core", "apply");
        MinVar = clojure.lang.RT.var("clojure.core", "min");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
    }

    public ScoreDispatch()
    {
    }

    public IObj invokeTyped(object properties)
    {
        // Clojure truthiness picks the branch. A seq of alternating keys and values, such as
        // (:type :score :target -10), becomes {:type :score, :target -10}, while a map passes
        // through unchanged.
        object isSeq = ((IFn) (object) SeqPredicateVar.getRawRoot()).invoke(properties);
        object options = ((isSeq is bool ? (bool) isSeq : isSeq != null)
            ? clojure.lang.PersistentHashMap.create((ISeq) (object) ((IFn) (object) SeqVar.getRawRoot()).invoke((object) (ISeq) properties))
            : properties);
        // The target is stored as given because its sign later picks the comparison in
        // TotalRoundsCheck. A missing :target gives nil.
        object target = clojure.lang.RT.get(options, (object) TargetKeyword);
        // A new check per call keeps the targets of separately built predicates apart.
        TotalRoundsCheck check = new TotalRoundsCheck();
        check.target = target;
        // The returned value is the check with line, column and source-span metadata attached
        // through withMeta.
        return (IObj) ((IObj) (object) check).withMeta((IPersistentMap) (object) ((APersistentMap) (object) 
            clojure.lang.RT.mapUniqueKeys(new object[]
            {
                LineKeyword, 43, ColumnKeyword, 4, SourceSpanKeyword,
                (APersistentMap) (object) 
                clojure.lang.RT.mapUniqueKeys(new object[]
                {
                    StartLineKeyword, 43, StartColumnKeyword, 4, EndLineKeyword, 48,
                    EndColumnKeyword, 54
                })
            })));
    }

    /// <summary>
    /// Untyped entry used by the multimethod, forwarding to invokeTyped.
    /// </summary>
    public override object invoke(object properties)
    {
        return invokeTyped(properties);
    }

    /// <summary>
    /// Only the one-argument properties call is accepted.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }

        return true;
    }
}
