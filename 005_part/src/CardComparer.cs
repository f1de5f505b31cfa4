/*
 * Orders two cards by number first and falls back to suit only on a tie, combining
 * compare-cards-num and compare-cards-suit into one card comparator.
 */
using clojure.lang;

public class CardComparer : AFunction
{
    internal static Var CompareCardsSuitVar;
    internal static Var CompareCardsNumVar;

    static CardComparer()
    {
        CompareCardsSuitVar = RT.var("norsavel.big-two.combination.rank", "compare-cards-suit");
        CompareCardsNumVar = RT.var("norsavel.big-two.combination.rank", "compare-cards-num");
    }

    public CardComparer()
    {
    }

    public override object invoke(object card1, object card2)
    {
        // The number comparison runs first; its result is returned as is unless it is zero, so
        // suit decides only between cards of equal number, e.g. two threes of different suits.
        object x = ((IFn)(object)CompareCardsNumVar.getRawRoot()).invoke(card1, card2);
        if (Numbers.isZero(x))
            return ((IFn)(object)CompareCardsSuitVar.getRawRoot()).invoke(card1, card2);
        return x;
    }

    public override bool HasArity(int n)
    {
        if (n != 2)
            return false;
        return true;
    }
}
