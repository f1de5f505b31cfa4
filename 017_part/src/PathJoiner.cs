/*
 * Joins a head value and a sequence of further values into one slash-separated string.
 * UrlPathArgsApplier passes it to update, so the head is the request's current :url.
 */
using Magic;

public class PathJoiner : clojure.lang.AFunction, Function<string, object, object>
{
    internal static clojure.lang.Var JoinVar;
    internal static clojure.lang.Var ConsVar;
    static PathJoiner()
    {
        JoinVar = clojure.lang.RT.var("clojure.string", "join");
        ConsVar = clojure.lang.RT.var("clojure.core", "cons");
    }
    public PathJoiner()
    {
    }
    public string invokeTyped(object head, object tail)
    {
        // Example: head "/users" with tail (7 "posts") gives "/users/7/posts", and the number is
        // rendered as text by the join.
        return (string) ((clojure.lang.IFn) JoinVar.getRawRoot()).invoke("/", ((clojure.lang.IFn) ConsVar.getRawRoot()).invoke(head, tail));
    }
    public override object invoke(object head, object tail)
    {
        return invokeTyped(head, tail);
    }
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
