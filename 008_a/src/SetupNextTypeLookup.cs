/*
 * Dispatch function for the mk-setup-next multimethod: invoke returns (:type properties), so the
 * map's :type picks the method, and a map lacking :type dispatches on nil.
 */
using clojure.lang;

public class SetupNextTypeLookup : AFunction
{
    internal static clojure.lang.Keyword TypeKeyword;


    static SetupNextTypeLookup()
    {
        TypeKeyword = clojure.lang.Keyword.intern((string) null, "type");
    }

    public SetupNextTypeLookup()
    {
    }

    public override object invoke(object properties)
    {
        return ((IFn)(object) TypeKeyword).invoke(properties);
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }

        return true;
    }
}
