/*
 * Compares two cards by the values under their :num keys, delegating to compare-num; the
 * two-argument form fills in num-map-2-best as the default number map.
 */
using clojure.lang;

public class CardNumComparer : AFunction
{
    internal static Keyword NumKey;
    internal static Var NumMap2BestVar;
    internal static Var CompareNumVar;

    static CardNumComparer()
    {
        NumKey = Keyword.intern((string)null, "num");
        NumMap2BestVar = RT.var("norsavel.big-two.combination.rank", "num-map-2-best");
        CompareNumVar = RT.var("norsavel.big-two.combination.rank", "compare-num");
    }

    public CardNumComparer()
    {
    }

    public override object invoke(object card1, object card2)
    {
        // Goes back through this instance's own three-argument overload, so both arities share one
        // comparison path and differ only in the map supplied.
        return ((IFn)(object)this).invoke(card1, card2, (object)NumMap2BestVar.getRawRoot());
    }

    public override object invoke(object card1, object card2, object onmap_type)
    {
        // The keyword is called as a function on each card to read its :num value; a card without
        // that key yields nil, which compare-num then receives.
        return ((IFn)(object)CompareNumVar.getRawRoot()).invoke((object)((IFn)(object)NumKey).invoke(card1), (object)((IFn)(object)NumKey).invoke(card2), onmap_type);
    }

    public override bool HasArity(int n)
    {
        if (n != 2 && n != 3)
            return false;
        return true;
    }
}
