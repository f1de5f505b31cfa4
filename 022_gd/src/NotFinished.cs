/*
 * Tests that a player is still in play: the result is the negation of the truthiness of :finish?.
 * A missing key, a null player, or false all give true. Any other non-null value counts as
 * finished, and invoke boxes the bool.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class NotFinished : clojure.lang.AFunction, Magic.Function<bool, object> {
    internal readonly static Keyword FinishKey;
    internal readonly static Var NotVar;
    static NotFinished() {
        FinishKey = Keyword.intern((string)null, "finish?");
        NotVar = RT.var("clojure.core", "not");

    }

    public NotFinished() {
    }

    public bool invokeTyped(object player)
    {
        object finished = FinishKey.invoke(player);
        return !(finished is bool ? (bool)finished : finished != null);
    }

    public override object invoke(object player)
    {
        return invokeTyped(player) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
