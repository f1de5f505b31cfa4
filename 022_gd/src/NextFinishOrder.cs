/*
 * Computes the finishing rank for the next player to empty their hand. It takes every player's
 * :finish-order, drops null and false values, sorts what remains and takes the largest, then adds
 * one. When nobody has a rank yet it starts from -1, so the first finisher gets 0.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class NextFinishOrder : clojure.lang.AFunction {
    internal readonly static Keyword FinishOrderKey;
    internal readonly static Var IncVar;
    internal readonly static Var FilterVar;
    internal readonly static Var SortVar;
    internal readonly static Var MapVar;
    internal readonly static Var IdentityVar;
    internal readonly static Var LastVar;
    static NextFinishOrder() {
        FinishOrderKey = Keyword.intern((string)null, "finish-order");
        IncVar = RT.var("clojure.core", "inc");
        FilterVar = RT.var("clojure.core", "filter");
        SortVar = RT.var("clojure.core", "sort");
        MapVar = RT.var("clojure.core", "map");
        IdentityVar = RT.var("clojure.core", "identity");
        LastVar = RT.var("clojure.core", "last");

    }

    public NextFinishOrder() {
    }

    public override object invoke(object players)
    {
        object m = ((IFn)LastVar.getRawRoot()).invoke(((IFn)SortVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(IdentityVar.getRawRoot(), ((IFn)MapVar.getRawRoot()).invoke(FinishOrderKey, players))));
        var lastOrder = m;
        // Example: ranks [nil 0 nil 1] sort to (0 1), last is 1, giving 2. A rank of 0 is
        // non-null, so it is kept rather than replaced by -1.
        return ((IFn)IncVar.getRawRoot()).invoke((lastOrder is bool ? (bool)lastOrder : lastOrder != null) ? lastOrder : (object)(-1L));
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
