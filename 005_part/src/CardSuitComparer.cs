/*
 * Compares two cards by their :suit values through compare-suit; called with two arguments it uses
 * suit-map-dchs as the default suit map, and with three it uses the map given.
 */
using clojure.lang;

public class CardSuitComparer : AFunction
{
    internal static Keyword SuitKey;
    internal static Var CompareSuitVar;
    internal static Var SuitMapDchsVar;

    static CardSuitComparer()
    {
        SuitKey = Keyword.intern((string)null, "suit");
        CompareSuitVar = RT.var("norsavel.big-two.combination.rank", "compare-suit");
        SuitMapDchsVar = RT.var("norsavel.big-two.combination.rank", "suit-map-dchs");
    }

    public CardSuitComparer()
    {
    }

    public override object invoke(object card1, object card2)
    {
        // Calls back into this instance's three-argument overload, so the default map is the only
        // difference between the two arities.
        return ((IFn)(object)this).invoke(card1, card2, (object)SuitMapDchsVar.getRawRoot());
    }

    public override object invoke(object card1, object card2, object onmap_type)
    {
        // Each suit is read by calling the keyword on its card, and the map passed as the third
        // argument decides how compare-suit orders the two suits.
        return ((IFn)(object)CompareSuitVar.getRawRoot()).invoke((object)((IFn)(object)SuitKey).invoke(card1), (object)((IFn)(object)SuitKey).invoke(card2), onmap_type);
    }

    public override bool HasArity(int n)
    {
        if (n != 2 && n != 3)
            return false;
        return true;
    }
}
