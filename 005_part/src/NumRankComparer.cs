using clojure.lang;

/// <summary>
/// Compares two numbers with the shared rank compare function; the two-argument form fills in
/// num-map-2-best as the default number map, and the three-argument form uses the map given.
/// </summary>
public class NumRankComparer : AFunction
{
    internal static Var NumMap2BestVar;
    internal static Var CompareVar;

    static NumRankComparer()
    {
        NumMap2BestVar = RT.var("norsavel.big-two.combination.rank", "num-map-2-best");
        CompareVar = RT.var("norsavel.poker-utils.combination.rank", "compare");
    }

    public NumRankComparer()
    {
    }

    public override object invoke(object num1, object num2)
    {
        // Goes through this instance's three-argument overload, so the only difference between the
        // two arities is the default map.
        return ((IFn)(object)this).invoke(num1, num2, (object)NumMap2BestVar.getRawRoot());
    }

    public override object invoke(object num1, object num2, object onmap_type)
    {
        // The arguments reach compare unchanged; no conversion is made here between numbers and
        // cards.
        return ((IFn)(object)CompareVar.getRawRoot()).invoke(num1, num2, onmap_type);
    }

    public override bool HasArity(int n)
    {
        if (n != 2 && n != 3)
            return false;
        return true;
    }
}
