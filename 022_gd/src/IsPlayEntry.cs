/*
 * Turn-log predicate that is true when the entry's :act equals :play, whether or not it carries
 * cards. PlayTurnWin uses it to pick the play entries before counting trailing empty ones.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class IsPlayEntry : clojure.lang.AFunction {
    internal readonly static Keyword ActKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var EqualsVar;
    static IsPlayEntry() {
        ActKey = Keyword.intern((string)null, "act");
        PlayKey = Keyword.intern((string)null, "play");
        EqualsVar = RT.var("clojure.core", "=");

    }

    public IsPlayEntry() {
    }

    public override object invoke(object entry)
    {
        return ((IFn)EqualsVar.getRawRoot()).invoke(PlayKey, ActKey.invoke(entry));
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
