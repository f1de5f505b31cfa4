using clojure.lang;

/// <summary>
/// Sorts each hand with sort-cards, then orders the hands by their last card, compared with
/// compare-cards.
/// </summary>
public class SortedCardsByLast : AFunction
{
    internal static Var SortByVar;
    internal static Var MapVar;
    internal static Var LastVar;
    internal static Var SortCardsVar;
    internal static Var CompareCardsFn;

    static SortedCardsByLast()
    {
        SortByVar = RT.var("clojure.core", "sort-by");
        MapVar = RT.var("clojure.core", "map");
        LastVar = RT.var("clojure.core", "last");
        SortCardsVar = RT.var("norsavel.big-two.combination.rank", "sort-cards");
        CompareCardsFn = RT.var("norsavel.big-two.combination.rank", "compare-cards");
    }

    public SortedCardsByLast()
    {
    }

    public override object invoke(object cards)
    {
        // map applies sort-cards to each element of cards lazily, and sort-by then uses last as
        // the key. For example, with hands [h1 h2], each hand is sorted first, and the two are
        // then ordered by comparing their final cards.
        return ((IFn)(object)SortByVar.getRawRoot()).invoke((object)LastVar.getRawRoot(), (object)CompareCardsFn.getRawRoot(), (object)((IFn)(object)MapVar.getRawRoot()).invoke((object)SortCardsVar.getRawRoot(), cards));
    }

    public override bool HasArity(int n)
    {
        if (n != 1)
            return false;
        return true;
    }
}
