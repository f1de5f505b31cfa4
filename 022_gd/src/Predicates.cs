/*
 * Two one-argument predicates that close over a value set in a field before they are called.
 * SubMapBoundPredicate asks the sub-map? var whether its captured map is contained in the
 * argument. DifferentIdPredicate is true when the item's :id differs from its captured Id.
 */
using clojure.lang;

public class SubMapBoundPredicate : AFunction
{
    internal static Var SubMapVar;
    internal object Map1;

    static SubMapBoundPredicate()
    {
        SubMapVar = RT.var("nornerio.gd.core", "sub-map?");
    }

    public SubMapBoundPredicate()
    {
    }

    public override object invoke(object map2)
    {
        // Map1 goes first, so the question is whether the captured map is a sub-map of map2.
        // getRawRoot is read on every call, so a later rebinding of sub-map? takes effect.
        return ((IFn)SubMapVar.getRawRoot()).invoke(Map1, map2);
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public class DifferentIdPredicate : AFunction, Magic.Function<bool, object>
{
    internal static Keyword IdKeyword;
    internal static Var NotEqualVar;
    internal object Id;

    static DifferentIdPredicate()
    {
        IdKeyword = Keyword.intern(null, "id");
        NotEqualVar = RT.var("clojure.core", "not=");
    }

    public DifferentIdPredicate()
    {
    }

    public bool invokeTyped(object item)
    {
        object result = ((IFn)NotEqualVar.getRawRoot()).invoke(Id, ((IFn)IdKeyword).invoke(item));
        // Applies Clojure truthiness: only false and null count as false.
        return result is bool ? (bool)result : result != null;
    }

    public override object invoke(object item)
    {
        return invokeTyped(item) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}
