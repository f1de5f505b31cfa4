/*
 * Validates a stream-app config against the spec chosen by its :app-type and, if it passes, builds
 * an app with nornerio.event/stream-app and stores it in the app's events atom under the key
 * nornerio.event/register-key derives from the config. An invalid config raises ex-info before
 * anything is built or stored, so the registry stays as it was. Both app and config may be a map
 * or a seq of alternating keys and values. The app map is returned, not the new registry entry.
 */
using clojure.lang;

public class StartStreamApp : clojure.lang.AFunction
{
    static StartStreamApp()
    {
        ConfigKeyword = clojure.lang.Keyword.intern(null, "config");
        EventsKeyword = clojure.lang.Keyword.intern(null, "events");
        AppTypeKeyword = clojure.lang.Keyword.intern(null, "app-type");
        ExplainStrKeyword = clojure.lang.Keyword.intern(null, "explain-str");
        ErrorKeyword = clojure.lang.Keyword.intern(null, "error");
        BadConfigKeyword = clojure.lang.Keyword.intern(null, "bad-config");
        StreamAppVar = ((clojure.lang.Var) (RT.var("nornerio.event", "stream-app")));
        IsValidVar = ((clojure.lang.Var) (RT.var("clojure.spec.alpha", "valid?")));
        AssocVar = ((clojure.lang.Var) (RT.var("clojure.core", "assoc")));
        ExplainStrVar = ((clojure.lang.Var) (RT.var("clojure.spec.alpha", "explain-str")));
        AnyPredicateVar = ((clojure.lang.Var) (RT.var("clojure.core", "any?")));
        RegisterKeyVar = ((clojure.lang.Var) (RT.var("nornerio.event", "register-key")));
        SeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq")));
        ExInfoVar = ((clojure.lang.Var) (RT.var("clojure.core", "ex-info")));
        IsSeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq?")));
        SpecVar = ((clojure.lang.Var) (RT.var("nornerio.event.processor", "spec")));
        SwapVar = ((clojure.lang.Var) (RT.var("clojure.core", "swap!")));
    }
    public StartStreamApp()
    {
    }

    public override object invoke(object app, object configArg)
    {
        object appSeq = app;
        object isAppSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(appSeq);
        object appMap = (isAppSeq is bool ? (bool)isAppSeq : isAppSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)appSeq)) : appSeq;
        var events = RT.get(appMap, EventsKeyword);
        var configSeq = configArg;
        object isConfigSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(configSeq);
        object config = (isConfigSeq is bool ? (bool)isConfigSeq : isConfigSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)configSeq)) : configSeq;
        var appType = RT.get(config, AppTypeKeyword);
        object spec = ((clojure.lang.IFn)SpecVar.getRawRoot()).invoke(appType);
        // When nornerio.event.processor/spec yields nil or false for the app type, any? is used
        // instead, so every config passes; for example an :app-type with no spec is accepted as
        // is.
        object configSpec = (spec is bool ? (bool)spec : spec != null) ? spec : AnyPredicateVar.getRawRoot();
        object valid = ((clojure.lang.IFn)IsValidVar.getRawRoot()).invoke(configSpec, config);

        // Only a passing config reaches the swap! below. register-key and stream-app are evaluated
        // as arguments before swap! runs, so stream-app is called once even if swap! retries, and
        // assoc replaces any entry already under that key without invoking its :unregister-fn. A
        // failing config throws ex-info whose data holds :error :bad-config, the config and
        // explain-str's text describing the failure.
        if (!(valid is bool ? (bool)valid : valid != null))
            throw (System.Exception)((clojure.lang.IFn)ExInfoVar.getRawRoot()).invoke("bad config",
                PersistentHashMap.create(ErrorKeyword, BadConfigKeyword, ConfigKeyword, config, ExplainStrKeyword, ((clojure.lang.IFn)ExplainStrVar.getRawRoot()).invoke(configSpec
                , config))
            );
        ((clojure.lang.IFn)SwapVar.getRawRoot()).invoke(events, AssocVar.getRawRoot(), ((clojure.lang.IFn)RegisterKeyVar.getRawRoot()).invoke(config), ((clojure.lang.IFn)StreamAppVar.getRawRoot()).invoke(appMap, config));
        return appMap;
    }

    public override bool HasArity(int @as)
    {
        if (@as != 2)
            return false;
        return true;
    }

    internal static Keyword ConfigKeyword;
    internal static Keyword EventsKeyword;
    internal static Keyword AppTypeKeyword;
    internal static Keyword ExplainStrKeyword;
    internal static Keyword ErrorKeyword;
    internal static Keyword BadConfigKeyword;
    internal static Var StreamAppVar;
    internal static Var IsValidVar;
    internal static Var AssocVar;
    internal static Var ExplainStrVar;
    internal static Var AnyPredicateVar;
    internal static Var RegisterKeyVar;
    internal static Var SeqVar;
    internal static Var ExInfoVar;
    internal static Var IsSeqVar;
    internal static Var SpecVar;
    internal static Var SwapVar;
}
