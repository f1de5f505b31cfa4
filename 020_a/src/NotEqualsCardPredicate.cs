/*
 * One-argument predicate that is true when its argument is not= to the stored card. invokeTyped
 * gives a C# bool, and invoke boxes it as Clojure true or false.
 */
using clojure.lang;

using Magic;

public class NotEqualsCardPredicate
    : AFunction, Magic.Function<bool, object>
{

    internal static Var NotEqualsVar;

    internal object card;

    static NotEqualsCardPredicate()
    {
        NotEqualsVar = RT.var("clojure.core", "not=");
    }

    public NotEqualsCardPredicate()
    {
    }

    public bool invokeTyped(object i)
    {
        var result = ((IFn)(NotEqualsVar.getRawRoot())).invoke(i, card);
        // This follows Clojure truthiness: only false and nil count as false.
        return result is bool ? (bool)result : result != null;
    }

    public override object invoke(object i)
    {
        return (invokeTyped(i) ? (object)Constants.True : Constants.False);
    }

    public override bool HasArity(int i)
    {
        if (i != 1)
        {
            return false;
        }
        return true;
    }
}
