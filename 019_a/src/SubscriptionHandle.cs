using clojure.lang;

/// <summary>
/// The :unregister-fn of a running stream app: calls the app's unregister with the app's key,
/// which takes its watch off the agent.
/// </summary>
public class SubscriptionHandle : clojure.lang.AFunction
{
    public override object invoke()
    {
        return ((clojure.lang.IFn)unregister).invoke(es);
    }

    public override bool HasArity(int @as)
    {
        return @as == 0;
    }

    internal object unregister;
    internal object es;
}
