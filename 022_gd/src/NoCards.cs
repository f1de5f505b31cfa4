/*
 * Turn-log predicate that is true when the entry's :cards is null or empty. This is what
 * PlayTurnWin counts as a pass when walking back from the end of the log.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class NoCards : clojure.lang.AFunction {
    internal readonly static Keyword CardsKey;
    internal readonly static Var IsEmptyVar;
    static NoCards() {
        CardsKey = Keyword.intern((string)null, "cards");
        IsEmptyVar = RT.var("clojure.core", "empty?");

    }

    public NoCards() {
    }

    public override object invoke(object entry)
    {
        return ((IFn)IsEmptyVar.getRawRoot()).invoke(CardsKey.invoke(entry));
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
