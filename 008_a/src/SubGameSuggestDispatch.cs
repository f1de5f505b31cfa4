/*
 * Builds the :sub-game-suggest end test for the mk-end? multimethod. core_expr_5 registers an
 * instance under :sub-game-suggest. The multimethod calls the one-argument invoke with the
 * properties, and invoke forwards to invokeTyped. invokeTyped returns a new SubGameEndCheck with
 * source-position metadata. That check takes no settings, so nothing is read from properties and
 * every call yields an equivalent predicate.
 */
using System;
using Magic;

public class SubGameSuggestDispatch : clojure.lang.AFunction, Function<clojure.lang.IObj, object>
{
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword RecordsKeyword;
    internal static clojure.lang.Keyword UpgradeKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Keyword NextProgressKeyword;
    internal static clojure.lang.Var NotEmptyVar;
    internal static clojure.lang.Var SubGameEndVar;
    internal static clojure.lang.Var GetInVar;
    internal static clojure.lang.Var EmptyPredicateVar;
    internal static clojure.lang.Var LastVar;


    static SubGameSuggestDispatch()
    {
        StartLineKeyword = clojure.lang.Keyword.intern((string) null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern((string) null, "source-span");
        EndColumnKeyword = clojure.lang.Keyword.intern((string) null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern((string) null, "column");
        RecordsKeyword = clojure.lang.Keyword.intern((string) null, "records");
        UpgradeKeyword = clojure.lang.Keyword.intern((string) null, "upgrade");
        LineKeyword = clojure.lang.Keyword.intern((string) null, "line");
        EndLineKeyword = clojure.lang.Keyword.intern((string) null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern((string) null, "start-column");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        NextProgressKeyword = clojure.lang.Keyword.intern((string) null, "next-progress");
        NotEmptyVar = clojure.lang.RT.var("clojure.core", "not-empty");
        SubGameEndVar = clojure.lang.RT.var("norsavel.game-protocols.game", "-sub-game-end?");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
        EmptyPredicateVar = clojure.lang.RT.var("clojure.core", "empty?");
        LastVar = clojure.lang.RT.var("clojure.core", "last");
    }

    public SubGameSuggestDispatch()
    {
    }

    /// <summary>
    /// Unlike CountDispatch and ScoreDispatch, there is no :target to extract. Properties may
    /// therefore be a map, a seq or nil without changing the result, and no seq-to-map conversion
    /// is done.
    /// </summary>
    public clojure.lang.IObj invokeTyped(object properties)
    {
        // A fresh SubGameEndCheck per call is given line, column and source-span metadata through
        // withMeta. The predicate returned takes game, score and summary, and decides from the
        // sub-game state and the last round record.
        return ((clojure.lang.IObj)(Object) 
        ((clojure.lang.IObj)(Object) new SubGameEndCheck())).withMeta((clojure.lang.IPersistentMap) (Object) 
        ((clojure.lang.APersistentMap) (Object) 
        clojure.lang.RT.mapUniqueKeys(new object[]
        { 
        LineKeyword, 53, ColumnKeyword, 4, SourceSpanKeyword, 
        (clojure.lang.APersistentMap) (Object) 
                    clojure.lang.RT.mapUniqueKeys(new object[]
                    { 
                    StartLineKeyword, 53, StartColumnKeyword, 4, EndLineKeyword, 57, EndColumnKeyword, 75 
                    })
        
        })));
    }

    /// <summary>
    /// Entry point used by the multimethod, forwarding to invokeTyped.
    /// </summary>
    public override object invoke(object properties)
    {
        return invokeTyped(properties);
    }

    /// <summary>
    /// Only the single properties argument is accepted, matching the one-value call the mk-end?
    /// multimethod makes.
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
