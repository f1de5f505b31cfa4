/*
 * Ends the game on a declare-end move. verify-act is first called with the state and move, and its
 * return value is ignored. The state is then merged with :end? true, an empty :next-acts map and
 * an on-turn history reset to just [move].
 */
using clojure.lang;
using RT = clojure.lang.RT;

public class DeclareEndAdvance : AFunction
{
    static DeclareEndAdvance()
    {
        OnTurnKey = Keyword.intern((string)null, "on-turn");
        EndKey = Keyword.intern((string)null, "end?");
        NextActsKey = Keyword.intern((string)null, "next-acts");
        VerifyActVar = RT.var("nornerio.gd", "verify-act");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public DeclareEndAdvance()
    {
    }

    public override object invoke(object state, object move)
    {
        ((IFn)(object)VerifyActVar.getRawRoot()).invoke(state, move);
        return ((IFn)(object)MergeVar.getRawRoot()).invoke(state, RT.mapUniqueKeys(EndKey, Magic.Constants.True, NextActsKey, PersistentArrayMap.EMPTY, OnTurnKey, RT.vector(move)));
    }

    /// <summary>
    /// Only the (state move) arity is reported.
    /// </summary>
    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }

    internal static Keyword OnTurnKey;
    internal static Keyword EndKey;
    internal static Keyword NextActsKey;
    internal static Var VerifyActVar;
    internal static Var MergeVar;
}
