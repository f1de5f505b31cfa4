/*
 * Publishes a record by calling the :publish function stored in an app map with topic and record,
 * then returns the app map rather than the publish result.
 */
using clojure.lang;

public class PublishFunction : clojure.lang.AFunction
{
    static PublishFunction()
    {
        PublishKeyword = clojure.lang.Keyword.intern(null, "publish");
        SeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq")));
        IsSeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq?")));
    }
    public PublishFunction()
    {
    }

    public override object invoke(object app, object topic, object record)
    {
        object appSeq = app;
        object isAppSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(appSeq);
        // A seq app such as (:publish f) becomes the map {:publish f}; a map, nil or other value
        // passes through unchanged. seq? is tested with Clojure truthiness, where only false and
        // nil fail.
        object appMap = (isAppSeq is bool ? (bool)isAppSeq : isAppSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)appSeq)) : appSeq;
        object info = appMap;
        object publish = RT.get(appMap, PublishKeyword);
        ((clojure.lang.IFn)publish).invoke(topic, record);
        return info;
    }

    public override bool HasArity(int @as)
    {
        if (@as != 3)
            return false;
        return true;
    }

    internal static Keyword PublishKeyword;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
}
