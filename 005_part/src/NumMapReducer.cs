using clojure.lang;

/// <summary>
/// Builds an onmap from a sequence of numbers by reducing the onmap -add function over them. The
/// starting onmap comes from onmap's empty function, which is given a BoundNumComparer bound to the
/// supplied number map. As a result, every later comparison inside the onmap goes through
/// compare-num with that map. Only the two-argument form is accepted.
/// </summary>
public class NumMapReducer : AFunction
{
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Var ReduceVar;
    internal static Var AddVar;
    internal static Var CompareNumFn;
    internal static Var EmptyVar;

    static NumMapReducer()
    {
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        ColumnKey = Keyword.intern((string)null, "column");
        LineKey = Keyword.intern((string)null, "line");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        ReduceVar = RT.var("clojure.core", "reduce");
        AddVar = RT.var("norsavel.poker-utils.combination.onmap", "-add");
        CompareNumFn = RT.var("norsavel.big-two.combination.rank", "compare-num");
        EmptyVar = RT.var("norsavel.poker-utils.combination.onmap", "empty");
    }

    public NumMapReducer()
    {
    }

    /// <summary>
    /// nums->onmap: the onmap of nums, ordered by compare-num under num-map.
    /// </summary>
    public override object invoke(object nums, object numMap)
    {
        // reduce with an initial value calls AddVar's function as add(add(empty, n1), n2) for nums
        // [n1 n2], and returns the empty onmap unchanged when nums is empty. A new comparator
        // object is created on each call, so separate calls never share a bound map.
        return ((IFn)ReduceVar.getRawRoot()).invoke(AddVar.getRawRoot(), ((IFn)EmptyVar.getRawRoot()).invoke(new BoundNumComparer { ExtraArg = numMap }), nums);
    }

    public override bool HasArity(int n)
    {
        if (n != 2)
            return false;
        return true;
    }
}
