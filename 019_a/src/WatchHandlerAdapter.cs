/*
 * Adapts a one-argument handler to the four-argument watch signature by passing only the fourth
 * argument, the new state, to handler.
 */
using clojure.lang;

public class WatchHandlerAdapter : clojure.lang.AFunction
{
    public WatchHandlerAdapter()
    {
    }

    public override object invoke(object _, object __, object ___, object @event)
    {
        return ((clojure.lang.IFn)handler).invoke(@event);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 4)
            return false;
        return true;
    }

    internal object handler;
}
