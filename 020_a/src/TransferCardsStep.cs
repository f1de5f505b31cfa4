/*
 * Two-argument reduce step for AcceptTribute that forwards (players, direct) to the current root
 * of transfer-cards. The root is read on every call, so a rebinding of that var takes effect.
 */
using clojure.lang;

using Magic;

public class TransferCardsStep
    : AFunction
{

    internal static Var TransferCardsVar;

    static TransferCardsStep()
    {
        TransferCardsVar = RT.var("nornerio.gd", "transfer-cards");
    }

    public TransferCardsStep()
    {
    }

    public override object invoke(object player, object direct)
    {
        return ((IFn)(TransferCardsVar.getRawRoot())).invoke(player, direct);
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }
}
