/*
 * Removes a registered app from an app's events atom. It finds the entry under the config's
 * register key, calls that entry's :unregister-fn with no arguments, and then dissociates the key.
 * When no truthy entry exists the atom is left unchanged. Either way the app map is returned.
 */
using clojure.lang;

public class UnregisterFunction : clojure.lang.AFunction
{
    static UnregisterFunction()
    {
        EventsKeyword = clojure.lang.Keyword.intern(null, "events");
        UnregisterFnKeyword = clojure.lang.Keyword.intern(null, "unregister-fn");
        DerefVar = ((clojure.lang.Var) (RT.var("clojure.core", "deref")));
        RegisterKeyVar = ((clojure.lang.Var) (RT.var("nornerio.event", "register-key")));
        SeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq")));
        IsSeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq?")));
        SwapVar = ((clojure.lang.Var) (RT.var("clojure.core", "swap!")));
        DissocVar = ((clojure.lang.Var) (RT.var("clojure.core", "dissoc")));
    }
    public UnregisterFunction()
    {
    }

    public override object invoke(object app, object config)
    {
        object appSeq = app;
        object isAppSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(appSeq);
        object appMap = (isAppSeq is bool ? (bool)isAppSeq : isAppSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)appSeq)) : appSeq;
        var events = RT.get(appMap, EventsKeyword);
        // config only serves to derive the key and is not converted from a seq here, so
        // register-key receives it as passed.
        var register_key = ((clojure.lang.IFn)RegisterKeyVar.getRawRoot()).invoke(config);
        var registered = RT.get(((clojure.lang.IFn)DerefVar.getRawRoot()).invoke(events), register_key);
        // The unregister function runs before the entry is removed, so if it throws the entry
        // stays in the atom. The entry must hold a zero-argument function under :unregister-fn, as
        // the map built by TopicSubscriber does with its SubscriptionHandle.
        if (registered is bool ? (bool)registered : registered != null)
        {
            var unregister_fn = registered;
            ((clojure.lang.IFn)((clojure.lang.IFn)UnregisterFnKeyword).invoke(unregister_fn)).invoke();
            ((clojure.lang.IFn)SwapVar.getRawRoot()).invoke(events, DissocVar.getRawRoot(), register_key);
        }
        return appMap;
    }

    public override bool HasArity(int @as)
    {
        if (@as != 2)
            return false;
        return true;
    }

    internal static Keyword EventsKeyword;
    internal static Keyword UnregisterFnKeyword;
    internal static Var DerefVar;
    internal static Var RegisterKeyVar;
    internal static Var SeqVar;
    internal static Var IsSeqVar;
    internal static Var SwapVar;
    internal static Var DissocVar;
}
