using clojure.lang;

/// <summary>
/// Compares two suits with the shared rank compare function; called with two arguments it uses
/// suit-map-dchs as the default suit map, and with three it uses the map given.
/// </summary>
public class SuitRankComparer : AFunction
{
    internal static Var SuitMapDchsVar;
    internal static Var CompareVar;

    static SuitRankComparer()
    {
        SuitMapDchsVar = RT.var("norsavel.big-two.combination.rank", "suit-map-dchs");
        CompareVar = RT.var("norsavel.poker-utils.combination.rank", "compare");
    }

    public SuitRankComparer()
    {
    }

    public override object invoke(object suit1, object suit2)
    {
        // Goes through this instance's own three-argument overload, so the default map is the only
        // difference between the two arities.
        return ((IFn)(object)this).invoke(suit1, suit2, (object)SuitMapDchsVar.getRawRoot());
    }

    public override object invoke(object suit1, object suit2, object onmap_type)
    {
        // Unlike CardSuitComparer, no :suit lookup is made here, so the arguments have to be suits
        // already, not cards.
        return ((IFn)(object)CompareVar.getRawRoot()).invoke(suit1, suit2, onmap_type);
    }

    public override bool HasArity(int n)
    {
        if (n != 2 && n != 3)
            return false;
        return true;
    }
}
