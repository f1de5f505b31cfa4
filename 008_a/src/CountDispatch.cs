/*
 * Builds the :count end test for a meta-game. invokeTyped turns properties into a map, reads its
 * :target, and returns a new RoundCountCheck holding that target, with source-position metadata
 * attached. The mk-end? multimethod reaches it through the one-argument invoke once core_expr_3
 * registers an instance under :count. The predicate it returns is called later and compares the
 * target with the number of round records the score holds.
 */
using System;
using clojure.lang;
using Magic;

public class CountDispatch : clojure.lang.AFunction, Magic.Function<IObj, object>
{
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword RecordsKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Keyword TargetKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var EqualsVar;
    internal static clojure.lang.Var CountVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var GetInVar;

    static CountDispatch()
    {
        StartLineKeyword = clojure.lang.Keyword.intern((string) null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern((string) null, "source-span");
        EndColumnKeyword = clojure.lang.Keyword.intern((string) null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern((string) null, "column");
        RecordsKeyword = clojure.lang.Keyword.intern((string) null, "records");
        LineKeyword = clojure.lang.Keyword.intern((string) null, "line");
        EndLineKeyword = clojure.lang.Keyword.intern((string) null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern((string) null, "start-column");
        TargetKeyword = clojure.lang.Keyword.intern((string) null, "target");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        EqualsVar = clojure.lang.RT.var("clojure.core", "=");
        CountVar = clojure.lang.RT.var("clojure.core", "count");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
    }

    public CountDispatch()
    {
    }

    public IObj invokeTyped(object properties)
    {
        // Keyword-argument style input is accepted. A seq such as (:type :count :target 3) passes
        // seq?, and its pairs are folded into {:type :count, :target 3}; a map is used unchanged.
        // The test follows Clojure truthiness, so only nil and false count as false.
        object isSeq = ((IFn) (object) SeqPredicateVar.getRawRoot()).invoke(properties);
        object options = ((isSeq is bool ? (bool) isSeq : isSeq != null)
            ? clojure.lang.PersistentHashMap.create((ISeq) (object) ((IFn) (object) SeqVar.getRawRoot()).invoke(
                (Object) (ISeq) properties))
            : properties);
        // A missing :target makes RT.get return null, so the stored target is nil.
        object target = clojure.lang.RT.get(options, (object) TargetKeyword);
        // Each call builds a fresh check, so predicates built from different properties never
        // share a target.
        RoundCountCheck check = new RoundCountCheck();
        check.target = target;
        // The predicate handed back is the check with line, column and source-span metadata
        // attached by withMeta, after its target was set.
        return (IObj) ((IObj) (object) check).withMeta((IPersistentMap) (object) ((APersistentMap) (object)
            clojure.lang.RT.mapUniqueKeys(new object[]
            {
                LineKeyword, 36, ColumnKeyword, 4, SourceSpanKeyword,
                (APersistentMap) (object)
                clojure.lang.RT.mapUniqueKeys(new object[]
                {
                    StartLineKeyword, 36, StartColumnKeyword, 4, EndLineKeyword,
                    38, EndColumnKeyword, 51
                })
            })));
    }

    /// <summary>
    /// The multimethod calls this untyped entry, and it forwards straight to invokeTyped.
    /// </summary>
    public override object invoke(object properties)
    {
        return invokeTyped(properties);
    }

    /// <summary>
    /// Only the single properties argument is accepted.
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
