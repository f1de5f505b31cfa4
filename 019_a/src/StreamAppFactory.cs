/*
 * Builds a fresh stream-app map from no arguments: a new agent whose state starts as nil, an atom
 * holding an empty map of registered apps, and functions bound to that agent. The other functions
 * here expect an app map with these keys: StartStreamApp and UnregisterFunction use :events,
 * TopicSubscriber reads :register, :unregister, :publish, :now-f and :query-state, and
 * PublishFunction reads :publish. Each call creates its own agent and atom, so apps from separate
 * calls share no registry.
 */
using clojure.lang;

public class StreamAppFactory : clojure.lang.AFunction
{
    static StreamAppFactory()
    {
        StartLineKeyword = clojure.lang.Keyword.intern(null, "start-line");
        UnregisterKeyword = clojure.lang.Keyword.intern(null, "unregister");
        SourceSpanKeyword = clojure.lang.Keyword.intern(null, "source-span");
        NowFnKeyword = clojure.lang.Keyword.intern(null, "now-f");
        QueryStateKeyword = clojure.lang.Keyword.intern(null, "query-state");
        EventsKeyword = clojure.lang.Keyword.intern(null, "events");
        EndColumnKeyword = clojure.lang.Keyword.intern(null, "end-column");
        AgentKeyword = clojure.lang.Keyword.intern(null, "agent");
        ColumnKeyword = clojure.lang.Keyword.intern(null, "column");
        LineKeyword = clojure.lang.Keyword.intern(null, "line");
        RegisterKeyword = clojure.lang.Keyword.intern(null, "register");
        EndLineKeyword = clojure.lang.Keyword.intern(null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern(null, "start-column");
        PublishKeyword = clojure.lang.Keyword.intern(null, "publish");
        RegisterFunctionVar = ((clojure.lang.Var) (RT.var("nornerio.event", "register")));
        MakeAgentVar = ((clojure.lang.Var) (RT.var("clojure.core", "agent")));
        QueryStateVar = ((clojure.lang.Var) (RT.var("nornerio.event", "query-state")));
        DerefVar = ((clojure.lang.Var) (RT.var("clojure.core", "deref")));
        PublishVar = ((clojure.lang.Var) (RT.var("nornerio.event", "publish")));
        ValsVar = ((clojure.lang.Var) (RT.var("clojure.core", "vals")));
        PartialVar = ((clojure.lang.Var) (RT.var("clojure.core", "partial")));
        UnregisterVar = ((clojure.lang.Var) (RT.var("nornerio.event", "unregister")));
        NowVar = ((clojure.lang.Var) (RT.var("nornerio.event", "now")));
        AtomVar = ((clojure.lang.Var) (RT.var("clojure.core", "atom")));
    }
    public StreamAppFactory()
    {
    }

    public APersistentMap invokeTyped()
    {
        var agent = ((clojure.lang.IFn)MakeAgentVar.getRawRoot()).invoke(null);
        var events = ((clojure.lang.IFn)AtomVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY);
        // The query object gets the same atom stored under :events, so its queries see apps that
        // StartStreamApp registers through this map.
        var stateQuery = new AgentStateQuery();
        stateQuery.events = events;
        // register, unregister and publish are partial applications with the agent fixed as first
        // argument; for example, calling the :publish value with topic and record calls
        // nornerio.event/publish with agent, topic and record. Each Var root is read once here, so
        // redefining those Vars later does not change an app already built, and :now-f holds the
        // root of nornerio.event/now as of this call. The metadata on the query object holds only
        // position keys.
        var streamApp = PersistentHashMap.create(AgentKeyword, agent, EventsKeyword, events, NowFnKeyword, NowVar.getRawRoot(), RegisterKeyword, ((clojure.lang.IFn)PartialVar.getRawRoot()).invoke(((clojure.lang.IFn)RegisterFunctionVar.getRawRoot()), agent), UnregisterKeyword, ((clojure.lang.IFn)PartialVar.getRawRoot()).invoke(((clojure.lang.IFn)UnregisterVar.getRawRoot()), agent), PublishKeyword, ((clojure.lang.IFn)PartialVar.getRawRoot()).invoke(((clojure.lang.IFn)PublishVar.getRawRoot()), agent), QueryStateKeyword, ((clojure.lang.IObj)stateQuery).withMeta(PersistentHashMap.create(LineKeyword, 118, ColumnKeyword, 20, SourceSpanKeyword, PersistentHashMap.create(StartLineKeyword, 118, StartColumnKeyword, 20, EndLineKeyword, 118, EndColumnKeyword, 62))));
        return streamApp;
    }

    public override object invoke()
    {
        // The untyped entry point forwards to invokeTyped; only zero arguments are accepted.
        return invokeTyped();
    }

    public override bool HasArity(int @as)
    {
        if (@as != 0)
            return false;
        return true;
    }

    internal static Keyword StartLineKeyword;
    internal static Keyword UnregisterKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword NowFnKeyword;
    internal static Keyword QueryStateKeyword;
    internal static Keyword EventsKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword AgentKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword RegisterKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Keyword PublishKeyword;
    internal static Var RegisterFunctionVar;
    internal static Var MakeAgentVar;
    internal static Var QueryStateVar;
    internal static Var DerefVar;
    internal static Var PublishVar;
    internal static Var ValsVar;
    internal static Var PartialVar;
    internal static Var UnregisterVar;
    internal static Var NowVar;
    internal static Var AtomVar;
}
