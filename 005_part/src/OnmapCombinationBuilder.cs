using clojure.lang;

/// <summary>
/// Ranks an onmap of numbers through rank-default and picks the number map according to the
/// combination type. For a straight or straight flush made of exactly A, 2, 3, 4 and 5, it uses
/// num-map-a-low. Every other case, including other straights, uses num-map-2-best. The two map
/// vars are set by field initializers, which run before the static constructor body assigns the
/// keywords and the remaining vars.
/// </summary>
public class OnmapCombinationBuilder : AFunction
{
    internal static Keyword FourKey;
    internal static Keyword StraightFlushKey;
    internal static Keyword StraightKey;
    internal static Keyword TwoKey;
    internal static Keyword FiveKey;
    internal static Keyword ThreeKey;
    internal static Keyword AceKey;
    internal static Var OnmapOfVar;
    internal static Var EqualsVar;
    internal static Var RankDefaultVar;
    internal static Var NumMap2BestVar = RT.var("norsavel.big-two.combination.rank", "num-map-2-best");
    internal static Var NumMapALowVar = RT.var("norsavel.big-two.combination.rank", "num-map-a-low");

    static OnmapCombinationBuilder()
    {
        FourKey = Keyword.intern((string)null, "4");
        StraightFlushKey = Keyword.intern((string)null, "straight-flush");
        StraightKey = Keyword.intern((string)null, "straight");
        TwoKey = Keyword.intern((string)null, "2");
        FiveKey = Keyword.intern((string)null, "5");
        ThreeKey = Keyword.intern((string)null, "3");
        AceKey = Keyword.intern((string)null, "a");
        OnmapOfVar = RT.var("norsavel.poker-utils.combination.onmap", "onmap-of");
        EqualsVar = RT.var("clojure.core", "=");
        RankDefaultVar = RT.var("norsavel.poker-utils.combination.rank", "rank-default");
    }

    public OnmapCombinationBuilder()
    {
    }

    /// <summary>
    /// num-rank: the rank of an onmap of nums in Big Two order (rank-default under num-map-2-best).
    /// A straight or straight flush A 2 3 4 5 ranks by its 5, below every other straight.
    /// </summary>
    public override object invoke(object combiType, object om)
    {
        // The comparison is made with clojure.core =, so combiType has to equal the keyword
        // :straight or :straight-flush itself.
        bool straight = RT.booleanCast(((IFn)EqualsVar.getRawRoot()).invoke(combiType, StraightKey)) || RT.booleanCast(((IFn)EqualsVar.getRawRoot()).invoke(combiType, StraightFlushKey));
        // Thanks to short-circuiting, the reference onmap for A 2 3 4 5 is built only for
        // straights, and it is built again on every such call. It is compared to om by value with
        // =, so a straight such as 3 4 5 6 7 fails this test and keeps num-map-2-best.
        bool wheel = straight && RT.booleanCast(((IFn)EqualsVar.getRawRoot()).invoke(om, ((IFn)OnmapOfVar.getRawRoot()).invoke(RT.vector(AceKey, TwoKey, ThreeKey, FourKey, FiveKey))));
        // Example: combiType :straight with om equal to the onmap of A 2 3 4 5 selects
        // num-map-a-low, while :straight with the onmap of 10 J Q K A selects num-map-2-best.
        return ((IFn)RankDefaultVar.getRawRoot()).invoke(om, wheel ? NumMapALowVar.getRawRoot() : NumMap2BestVar.getRawRoot());
    }

    public override bool HasArity(int n)
    {
        if (n != 2)
            return false;
        return true;
    }
}
