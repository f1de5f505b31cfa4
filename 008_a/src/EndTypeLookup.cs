/*
 * Dispatch function for the mk-end? multimethod: invoke returns (:type properties), so {:type
 * :score} selects the :score method, and a map without :type dispatches on nil.
 */
using System;
using Magic;

public class EndTypeLookup : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword TypeKeyword;


    static EndTypeLookup()
    {
        TypeKeyword = clojure.lang.Keyword.intern((string) null, "type");
    }

    public EndTypeLookup()
    {
    }

    public override object invoke(object properties)
    {
        
        return ((clojure.lang.IFn)(Object) TypeKeyword).invoke(properties);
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
