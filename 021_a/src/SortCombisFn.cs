/*
 * Defines a one-argument Clojure function that orders a collection of combinations from highest to
 * lowest strength-order score. It sorts ascending with clojure.core/sort-by, using a fresh
 * StrengthOrderKey as the key function, then reverses that result with clojure.core/reverse. The
 * Vars are resolved once in the static constructor, but their root values are read on every call,
 * so later rebinding of those roots takes effect without rebuilding this object.
 */
using System;
using System.Dynamic;
using clojure.lang;
using Object = System.Object;

public class SortCombisFn : AFunction
{
    /// <summary>
    /// These keywords only build the source-position metadata attached to the key function on each
    /// call.
    /// </summary>
    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Var SortByVar;
    internal static Var NegStrengthVar;
    internal static Var StrengthOrderPointVar;
    internal static Var ReverseVar;

    static SortCombisFn()
    {
        StartLineKeyword = Keyword.intern((string) null , "start-line");
        SourceSpanKeyword = Keyword.intern((string) null , "source-span");
        EndColumnKeyword = Keyword.intern((string) null , "end-column");
        ColumnKeyword = Keyword.intern((string) null , "column");
        LineKeyword = Keyword.intern((string) null , "line");
        EndLineKeyword = Keyword.intern((string) null , "end-line");
        StartColumnKeyword = Keyword.intern((string) null , "start-column");
        SortByVar = RT.var("clojure.core" , "sort-by");
        NegStrengthVar = RT.var("nornerio.gd.combination" , "-strength");
        StrengthOrderPointVar = RT.var("nornerio.gd.combination" , "strength-order-point");
        ReverseVar = RT.var("clojure.core" , "reverse");
    }

    public SortCombisFn()
    {
    }

    /// <summary>
    /// Takes any collection sort-by accepts and returns a reversed seq. For example, keys 10201,
    /// 30305 and 20214 sort to 10201, 20214, 30305, and reversing gives 30305 first. An empty or
    /// nil collection yields an empty seq.
    /// </summary>
    public override Object invoke(Object combis)
    {
        // The strength-order-point Var must already have a bound root before this runs, because
        // StrengthOrderKey reads it for every element.
        return ((IFn) ReverseVar.getRawRoot())
            .invoke(((IFn) SortByVar.getRawRoot())
                .invoke(((IObj) new StrengthOrderKey())
                    .withMeta((IPersistentMap) (APersistentMap) RT.mapUniqueKeys(new Object[]
                    {
                        (object) LineKeyword , (object) 264, (object) ColumnKeyword , 
                        (object) 18, (object) SourceSpanKeyword , 
                        (object) RT.mapUniqueKeys(new Object[]
                        {
                            (object) StartLineKeyword , (object) 264, (object) StartColumnKeyword , 
                            (object) 18, (object) EndLineKeyword , (object) 264, 
                            (object) EndColumnKeyword , (object) 70
                        })
                    })) , combis));
    }

    /// <summary>
    /// Only the single-argument call is supported.
    /// </summary>
    public override bool HasArity(int n)
    {
        if (n != 1) return false;
        else return true;
    }
}
