/*
 * Reducing step applied to the receiving player's map. It conj's the captured card onto :cards,
 * then assoc's :from-pos with the giver's position. TransferCards sets both fields before the step
 * is used.
 */
using clojure.lang;

public class AddCardToHand
    : AFunction
{

    internal static Keyword CardsKey;
    internal static Keyword FromPosKey;
    internal static Var ConjVar;
    internal static Var AssocVar;
    internal static Var UpdateVar;

    internal object card;
    internal object FromPos;

    static AddCardToHand()
    {
        CardsKey = Keyword.intern((string)null, "cards");
        FromPosKey = Keyword.intern((string)null, "from-pos");
        ConjVar = RT.var("clojure.core", "conj");
        AssocVar = RT.var("clojure.core", "assoc");
        UpdateVar = RT.var("clojure.core", "update");
    }

    public AddCardToHand()
    {
    }

    /// <summary>
    /// With :cards [a b] and card c, this returns :cards [a b c]. If :cards is missing, conj yields
    /// a one-item list instead.
    /// </summary>
    public override object invoke(object player)
    {
        return ((IFn)(AssocVar.getRawRoot()))
            .invoke(
                ((IFn)(UpdateVar.getRawRoot()))
                    .invoke(player, CardsKey, ConjVar.getRawRoot(), card),
                FromPosKey, FromPos);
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
