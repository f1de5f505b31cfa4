/*
 * Subscribes a configured processor to its input topics. It reads collaborator functions from an
 * app map, assembles a context map for the processor, builds a record handler from that map with
 * nornerio.event/mk-record-handler, and registers the consumer returned by
 * nornerio.event/consume-topic under the config's register key through the app's :register
 * function. Both app and config may be maps or seqs of alternating keys and values.
 */
using clojure.lang;

public class TopicSubscriber : clojure.lang.AFunction
{
    static TopicSubscriber()
    {
        StartLineKeyword = clojure.lang.Keyword.intern(null, "start-line");
        UnregisterKeyword = clojure.lang.Keyword.intern(null, "unregister");
        SourceSpanKeyword = clojure.lang.Keyword.intern(null, "source-span");
        NowKeyword = clojure.lang.Keyword.intern(null, "now");
        NowFnKeyword = clojure.lang.Keyword.intern(null, "now-f");
        ContextFnKeyword = clojure.lang.Keyword.intern(null, "context-fn");
        ConfigKeyword = clojure.lang.Keyword.intern(null, "config");
        QueryStateKeyword = clojure.lang.Keyword.intern(null, "query-state");
        PublishRecordKeyword = clojure.lang.Keyword.intern(null, "publish-record");
        NotifyHandlerKeyword = clojure.lang.Keyword.intern(null, "notify-handler");
        EndColumnKeyword = clojure.lang.Keyword.intern(null, "end-column");
        ExHandlerKeyword = clojure.lang.Keyword.intern(null, "ex-handler");
        ColumnKeyword = clojure.lang.Keyword.intern(null, "column");
        LineKeyword = clojure.lang.Keyword.intern(null, "line");
        RegisterKeyword = clojure.lang.Keyword.intern(null, "register");
        InputTopicsKeyword = clojure.lang.Keyword.intern(null, "input-topics");
        EndLineKeyword = clojure.lang.Keyword.intern(null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern(null, "start-column");
        AppKeyKeyword = clojure.lang.Keyword.intern(null, "app-key");
        UnregisterFnKeyword = clojure.lang.Keyword.intern(null, "unregister-fn");
        PublishKeyword = clojure.lang.Keyword.intern(null, "publish");
        ConsumeTopicVar = ((clojure.lang.Var) (RT.var("nornerio.event", "consume-topic")));
        RegisterKeyVar = ((clojure.lang.Var) (RT.var("nornerio.event", "register-key")));
        SeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq")));
        MakeRecordHandlerVar = ((clojure.lang.Var) (RT.var("nornerio.event", "mk-record-handler")));
        IsSeqVar = ((clojure.lang.Var) (RT.var("clojure.core", "seq?")));
        SystemStateVar = ((clojure.lang.Var) (RT.var("nornerio.event.state", "system")));
        MergeVar = ((clojure.lang.Var) (RT.var("clojure.core", "merge")));
    }
    public TopicSubscriber()
    {
    }

    public override object invoke(object app, object configArg)
    {
        object appSeq = app;
        object isAppSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(appSeq);
        object appMap = (isAppSeq is bool ? (bool)isAppSeq : isAppSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)appSeq)) : appSeq;
        // Missing keys yield nil; a map from StreamAppFactory has no :ex-handler or
        // :notify-handler entry, so those stay nil unless the caller added them. :register must
        // hold a function, since it is invoked below.
        object register = RT.get(appMap, RegisterKeyword);
        object unregister = RT.get(appMap, UnregisterKeyword);
        object publish = RT.get(appMap, PublishKeyword);
        object now_f = RT.get(appMap, NowFnKeyword);
        object ex_handler = RT.get(appMap, ExHandlerKeyword);
        object query_state = RT.get(appMap, QueryStateKeyword);
        object notify_handler = RT.get(appMap, NotifyHandlerKeyword);
        object configSeq = configArg;
        object isConfigSeq = ((clojure.lang.IFn)IsSeqVar.getRawRoot()).invoke(configSeq);
        object config = (isConfigSeq is bool ? (bool)isConfigSeq : isConfigSeq != null) ? PersistentHashMap.create((ISeq)((clojure.lang.IFn)SeqVar.getRawRoot()).invoke((ISeq)configSeq)) : configSeq;
        object input_topics = RT.get(config, InputTopicsKeyword);
        // This one register-key result names the subscription in three places, the :app-key entry,
        // the SubscriptionHandle's es field and the key passed to :register, keeping them
        // consistent.
        var app_key = ((clojure.lang.IFn)RegisterKeyVar.getRawRoot()).invoke(config);
        var merge = ((clojure.lang.IFn)MergeVar.getRawRoot());
        // system supplies the base map; merge keeps its keys, but the entries built below win on
        // any clash, so a :config from system is replaced by this config. If system returns nil,
        // merge yields just the second map.
        var system = ((clojure.lang.IFn)SystemStateVar.getRawRoot()).invoke(config);
        // The handle holds the app's :unregister function and the register key, and sits under
        // :unregister-fn, the key UnregisterFunction invokes with no arguments when removing an
        // entry.
        var unregisterFn = new SubscriptionHandle();
        unregisterFn.unregister = unregister;
        unregisterFn.es = app_key;
        // ContextFunction receives now_f in its eu field; its metadata holds only position keys.
        var contextFn = new ContextFunction();
        contextFn.eu = now_f;
        // The app's :publish function appears here under :publish-record, not :publish.
        object m = merge.invoke(system, new PersistentArrayMap(new object[] { ConfigKeyword, config, AppKeyKeyword, app_key, UnregisterFnKeyword, unregisterFn, ContextFnKeyword, ((clojure.lang.IObj)contextFn).withMeta(PersistentHashMap.create(LineKeyword, 74, ColumnKeyword, 38, SourceSpanKeyword, PersistentHashMap.create(StartLineKeyword, 74, StartColumnKeyword, 38, EndLineKeyword, 74, EndColumnKeyword, 59))), ExHandlerKeyword, ex_handler, QueryStateKeyword, query_state, NotifyHandlerKeyword, notify_handler, PublishRecordKeyword, publish }));
        // m must be complete before mk-record-handler runs, because the handler is built from it;
        // consume-topic then gets the handler and topics, and its result is what :register stores
        // under app_key. With StreamAppFactory's :register this calls nornerio.event/register with
        // agent, app_key and that result.
        var record_handler = ((clojure.lang.IFn)MakeRecordHandlerVar.getRawRoot()).invoke(m);
        ((clojure.lang.IFn)register).invoke(app_key, ((clojure.lang.IFn)ConsumeTopicVar.getRawRoot()).invoke(record_handler, input_topics));
        // Returns the context map, not the result of :register.
        return m;
    }

    public override bool HasArity(int @as)
    {
        if (@as != 2)
            return false;
        return true;
    }

    internal static Keyword StartLineKeyword;
    internal static Keyword UnregisterKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword NowKeyword;
    internal static Keyword NowFnKeyword;
    internal static Keyword ContextFnKeyword;
    internal static Keyword ConfigKeyword;
    internal static Keyword QueryStateKeyword;
    internal static Keyword PublishRecordKeyword;
    internal static Keyword NotifyHandlerKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword ExHandlerKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword RegisterKeyword;
    internal static Keyword InputTopicsKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Keyword AppKeyKeyword;
    internal static Keyword UnregisterFnKeyword;
    internal static Keyword PublishKeyword;
    internal static Var ConsumeTopicVar;
    internal static Var RegisterKeyVar;
    internal static Var SeqVar;
    internal static Var MakeRecordHandlerVar;
    internal static Var IsSeqVar;
    internal static Var SystemStateVar;
    internal static Var MergeVar;
}
