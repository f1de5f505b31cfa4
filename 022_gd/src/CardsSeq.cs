/*
 * Returns the entry's :cards as a sequence, or null when the cards are missing or empty.
 * PlayTurnWin uses it as a filter test that keeps only entries that put down cards.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class CardsSeq : clojure.lang.AFunction, Magic.Function<ISeq, object> {
    internal readonly static Keyword CardsKey;
    internal readonly static Var SeqVar;
    static CardsSeq() {
        CardsKey = Keyword.intern((string)null, "cards");
        SeqVar = RT.var("clojure.core", "seq");

    }

    public CardsSeq() {
    }

    public ISeq invokeTyped(object entry)
    {
        return (ISeq)((IFn)SeqVar.getRawRoot()).invoke(CardsKey.invoke(entry));
    }

    public override object invoke(object entry)
    {
        return invokeTyped(entry);
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
