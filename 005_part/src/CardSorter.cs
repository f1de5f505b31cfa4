/*
 * Sorts a collection of cards with clojure.core sort, using compare-cards as the comparator.
 */
using clojure.lang;

public class CardSorter : AFunction
{
    internal static Var SortVar;
    internal static Var CompareCardsVar;

    static CardSorter()
    {
        SortVar = RT.var("clojure.core", "sort");
        CompareCardsVar = RT.var("norsavel.big-two.combination.rank", "compare-cards");
    }

    public CardSorter()
    {
    }

    public override object invoke(object cards)
    {
        // Both vars are read at call time, so any redefinition of compare-cards takes effect on
        // the next sort without rebuilding this object.
        return ((IFn)(object)SortVar.getRawRoot()).invoke((object)CompareCardsVar.getRawRoot(), cards);
    }

    public override bool HasArity(int n)
    {
        if (n != 1)
            return false;
        return true;
    }
}
