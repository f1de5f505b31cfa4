/*
 * Same test as IsPlayEntry, :act equal to :play, used by FirstPlayOfTurn to count play entries. An
 * entry lacking :act, or a null entry, yields null for the key and so false.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class IsPlayStep : clojure.lang.AFunction {
    internal readonly static Keyword ActKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var EqualsVar;
    static IsPlayStep() {
        ActKey = Keyword.intern((string)null, "act");
        PlayKey = Keyword.intern((string)null, "play");
        EqualsVar = RT.var("clojure.core", "=");

    }

    public IsPlayStep() {
    }

    public override object invoke(object entry)
    {
        object m = entry;
        return ((IFn)EqualsVar.getRawRoot()).invoke(PlayKey, (ActKey.invoke(m)));;
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
