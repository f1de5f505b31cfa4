/*
 * Sets an agent's state to a {:topic topic :record record} map by sending it (constantly m), so
 * the agent's previous state is ignored.
 */
using clojure.lang;

public class SendRecordToAgent : clojure.lang.AFunction
{
    static SendRecordToAgent()
    {
        TopicKeyword = clojure.lang.Keyword.intern(null, "topic");
        RecordKeyword = clojure.lang.Keyword.intern(null, "record");
        SendVar = ((clojure.lang.Var) (RT.var("clojure.core", "send")));
        ConstantlyVar = ((clojure.lang.Var) (RT.var("clojure.core", "constantly")));
    }
    public SendRecordToAgent()
    {
    }

    public override object invoke(object agent, object topic, object record)
    {
        var newState = ((clojure.lang.IFn)ConstantlyVar.getRawRoot()).invoke(PersistentHashMap.create(TopicKeyword, topic, RecordKeyword, record));
        // send queues the action and returns at once; the state changes later on an agent thread,
        // and that is when a watch added through AddWatchFunction passes this map to its handler.
        return ((clojure.lang.IFn)SendVar.getRawRoot()).invoke(agent, newState);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 3)
            return false;
        return true;
    }

    internal static Keyword TopicKeyword;
    internal static Keyword RecordKeyword;
    internal static Var SendVar;
    internal static Var ConstantlyVar;
}
