/*
 * Wraps clojure.core/filter with a NotEqualsCardPredicate that holds the same card. Invoking it on
 * a card collection returns a lazy sequence with every card equal to that card removed, duplicates
 * included.
 */
using clojure.lang;

using Magic;

public class FilterOutCard
    : AFunction
{

    internal static Var NotEqualsVar;
    internal static Var FilterVar;

    internal object card;

    static FilterOutCard()
    {
        NotEqualsVar = RT.var("clojure.core", "not=");
        FilterVar = RT.var("clojure.core", "filter");
    }

    public FilterOutCard()
    {
    }

    public override object invoke(object cards)
    {
        return ((IFn)(FilterVar.getRawRoot()))
            .invoke(
                new NotEqualsCardPredicate
                {
                    card = card
                },
                cards);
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
