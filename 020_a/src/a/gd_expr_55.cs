using System;
using clojure.lang;

/// <summary>
/// The :pay-tribute method of advance: a payer gives one of its biggest cards (the level heart
/// excluded). Once every payer has paid, the admin seat declares where the tribute goes.
/// </summary>
public class PayTributeAdvance : AFunction
{
    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        object pos = GdMoves.PosKey.invoke(move);
        object card = GdMoves.CardKey.invoke(move);
        object biggest = ((IFn)PayTributeMoves.BiggestHandCardsVar.getRawRoot()).invoke(GdMoves.RulesKey.invoke(state), GdMoves.PlayersKey.invoke(state), pos);
        GdMoves.Assert(GdMoves.Contains(biggest, card), GdMoves.ReasonKey, Keyword.intern(null, "invalid-tribute-card"), GdMoves.CardKey, card);
        var nextActs = ((IPersistentMap)GdMoves.NextActsKey.invoke(state)).without(pos);
        if (RT.count(nextActs) == 0)
            nextActs = RT.mapUniqueKeys(GdMoves.AdminPosKey.invoke(GdMoves.RulesKey.invoke(state)), RT.vector(GdMoves.DeclareRepayTributeKey));
        return GdMoves.Merge(state, GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move), GdMoves.NextActsKey, nextActs);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :declare-repay-tribute method of advance: the paid cards go to the winners (the biggest to
/// the first finisher of the last hand), and each receiver then repays its payer.
/// </summary>
public class DeclareRepayTributeAdvance : AFunction
{
    internal static readonly Var AcceptTributeVar = RT.var("nornerio.gd", "accept-tribute");

    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        object directs = GdMoves.TributeDirects(state);
        GdMoves.Assert(Util.equiv(directs, GdMoves.DirectsKey.invoke(move)), GdMoves.ReasonKey, Keyword.intern(null, "invalid-directs"), GdMoves.DirectsKey, directs);
        IPersistentMap nextActs = PersistentArrayMap.EMPTY;
        for (ISeq s = RT.seq(directs); s != null; s = s.next())
            nextActs = nextActs.assoc(GdMoves.ToPosKey.invoke(s.first()), RT.vector(GdMoves.RepayTributeKey));
        object players = ((IFn)AcceptTributeVar.getRawRoot()).invoke(GdMoves.PlayersKey.invoke(state), directs);
        return GdMoves.Merge(state, GdMoves.PlayersKey, players, GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move), GdMoves.NextActsKey, nextActs);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :repay-tribute method of advance: a receiver gives back a card of 10 or lower (not the
/// level card) to its payer. When every receiver has repaid, the payer of the biggest tribute
/// leads.
/// </summary>
public class RepayTributeAdvance : AFunction
{
    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        object pos = GdMoves.PosKey.invoke(move);
        object card = GdMoves.CardKey.invoke(move);
        object toPos = RepayTributeMoves.RepayTo(state, pos);
        GdMoves.Assert(Util.equiv(toPos, GdMoves.ToPosKey.invoke(move)) && GdMoves.Contains(RepayTributeMoves.RepayCards(state, pos), card),
            GdMoves.ReasonKey, Keyword.intern(null, "invalid-repay-card"), GdMoves.CardKey, card, GdMoves.ToPosKey, toPos);
        object players = ((IFn)DeclareRepayTributeAdvance.AcceptTributeVar.getRawRoot()).invoke(GdMoves.PlayersKey.invoke(state),
            RT.vector(RT.mapUniqueKeys(GdMoves.FromPosKey, pos, GdMoves.ToPosKey, toPos, GdMoves.CardKey, card)));
        var nextActs = ((IPersistentMap)GdMoves.NextActsKey.invoke(state)).without(pos);
        if (RT.count(nextActs) == 0)
        {
            object declare = GdMoves.LastOf(GdMoves.OnTurnKey.invoke(state), GdMoves.DeclareRepayTributeKey);
            nextActs = RT.mapUniqueKeys(GdMoves.FromPosKey.invoke(RT.first(GdMoves.DirectsKey.invoke(declare))), RT.vector(GdMoves.PlayKey));
        }
        return GdMoves.Merge(state, GdMoves.PlayersKey, players, GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move), GdMoves.NextActsKey, nextActs);
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class gd_expr_55
    {
        public static void eval() => GdVars.Advance("pay-tribute", new PayTributeAdvance());
    }

    public static class gd_expr_56
    {
        public static void eval() => GdVars.Advance("declare-repay-tribute", new DeclareRepayTributeAdvance());
    }

    public static class gd_expr_57
    {
        public static void eval() => GdVars.Advance("repay-tribute", new RepayTributeAdvance());
    }
}
