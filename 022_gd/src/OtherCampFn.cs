/*
 * Removes one camp from a set of camps and returns the first remaining element. With two camps
 * this yields the other one. If nothing remains, first gives null.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class OtherCampFn : clojure.lang.AFunction {
    internal readonly static Var DisjVar;
    internal readonly static Var FirstVar;
    static OtherCampFn() {
        DisjVar = RT.var("clojure.core", "disj");
        FirstVar = RT.var("clojure.core", "first");

    }

    public OtherCampFn() {
    }

    public override object invoke(object camps, object camp)
    {
        return ((IFn)FirstVar.getRawRoot()).invoke(((IFn)DisjVar.getRawRoot()).invoke(camps, camp));;
    }

    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
