using clojure.lang;

/// <summary>
/// The :context-fn of a running stream app: {:now (now-f)}, the context each record is folded
/// with.
/// </summary>
public class ContextFunction : clojure.lang.AFunction
{
    public override object invoke()
    {
        return PersistentHashMap.create(TopicSubscriber.NowKeyword, ((clojure.lang.IFn)eu).invoke());
    }

    public override bool HasArity(int @as)
    {
        return @as == 0;
    }

    internal object eu;
}
