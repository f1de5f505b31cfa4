/*
 * Filter test for LastPlayInTurn. It reads :act and :cards from an entry and yields the cards when
 * the act is :play and the cards are non-empty. A non-play entry yields false, and a play with
 * empty cards yields null, so both are falsy.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class PlayCards : clojure.lang.AFunction {
    internal readonly static Keyword ActKey;
    internal readonly static Keyword CardsKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var NotEmptyVar;
    internal readonly static Var SeqVar;
    internal readonly static Var EqualsVar;
    internal readonly static Var IsSeqVar;
    static PlayCards() {
        ActKey = Keyword.intern((string)null, "act");
        CardsKey = Keyword.intern((string)null, "cards");
        PlayKey = Keyword.intern((string)null, "play");
        NotEmptyVar = RT.var("clojure.core", "not-empty");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        IsSeqVar = RT.var("clojure.core", "seq?");

    }

    public PlayCards() {
    }

    public override object invoke(object entry)
    {
        object m = entry;
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(m);
        // A seq entry is read as alternating keys and values, so (:act :play :cards [c]) becomes a
        // map. Anything that is not a seq, such as a map, is used as it is.
        object map = ((isSeq is bool ? (bool)isSeq : isSeq != null) ? ((object)PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)m))) : m);
        object action = RT.get(map, (object)ActKey);
        object cards = RT.get(map, (object)CardsKey);
        object isPlay = ((IFn)EqualsVar.getRawRoot()).invoke(PlayKey, action);
        // not-empty returns the collection itself rather than true, so a filter keeps the entry
        // because the cards are truthy.
        return ((isPlay is bool ? (bool)isPlay : isPlay != null) ? ((IFn)NotEmptyVar.getRawRoot()).invoke(cards) : isPlay);;
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
