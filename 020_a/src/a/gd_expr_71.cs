/*
 * Implements the advance step for five kinds of move and registers each implementation under its
 * act name. Every advance takes the state and a move, runs GdMoves.Verify first, and returns a new
 * state. All except play append the move to the :on-turn record through GdMoves.Conj and set
 * :next-acts. Play also checks that the cards are in the hand, that they form a valid combination,
 * and whether they beat the table before it hands off to play-update. The vars are looked up once
 * into static fields but dereferenced with getRawRoot on every call, so a later rebinding of those
 * Clojure functions takes effect.
 */
using System;
using clojure.lang;

/// <summary>
/// The :play method of advance. The cards must be in the player's hand and form the move's
/// combination type (with its :replace for wild cards); a lead cannot pass, and a follow must pass
/// or beat the combination on the table. Rejections carry :reason :invalid-combination,
/// :cannot-pass or :can-not-beat.
/// </summary>
public class PlayAdvance : AFunction
{
    static readonly Keyword CombiTypeKey = Keyword.intern(null, "combi-type");
    static readonly Keyword ReplaceKey = Keyword.intern(null, "replace");
    static readonly Keyword PassKey = Keyword.intern(null, "pass");
    static readonly Keyword TableCardsKey = Keyword.intern(null, "table-cards");
    static readonly Var VerifyCardsOnHandVar = RT.var("nornerio.gd", "verify-cards-on-hand");
    static readonly Var TurnFirstPlayVar = RT.var("nornerio.gd.core", "turn-first-play?");
    static readonly Var CardsToCombisVar = RT.var("nornerio.gd.combination", "cards->combis");
    static readonly Var TypeVar = RT.var("nornerio.gd.combination", "-type");
    static readonly Var HigherVar = RT.var("nornerio.gd.combination", "-higher?");
    static readonly Var PlayUpdateVar = RT.var("nornerio.gd", "play-update");
    static readonly Var FilterVar = RT.var("clojure.core", "filter");

    /// <summary>
    /// Calls cards-&gt;combis restricted to the move's single :combi-type and its :replace map, and
    /// keeps only the first result. RT.first of an empty result is null, which the caller turns
    /// into an :invalid-combination rejection.
    /// </summary>
    static object Combi(object rules, object play) =>
        RT.first(((IFn)CardsToCombisVar.getRawRoot()).invoke(rules, GdMoves.CardsKey.invoke(play), RT.vector(CombiTypeKey.invoke(play)), ReplaceKey.invoke(play)));

    public override object invoke(object state, object move)
    {
        // Verify runs before anything else reads the move, so it is checked ahead of the hand and
        // combination checks.
        GdMoves.Verify(state, move);
        object pos = GdMoves.PosKey.invoke(move);
        object cards = GdMoves.CardsKey.invoke(move);
        ((IFn)VerifyCardsOnHandVar.getRawRoot()).invoke(state, pos, cards);
        object rules = GdMoves.RulesKey.invoke(state);
        object onTurn = GdMoves.OnTurnKey.invoke(state);
        // This flag comes from the players and the current turn's plays. It chooses which check
        // follows (no pass for a lead, beat the table for a follow) and is passed unchanged to
        // play-update.
        object firstPlay = ((IFn)TurnFirstPlayVar.getRawRoot()).invoke(GdMoves.PlayersKey.invoke(state), onTurn);
        object combi = Combi(rules, move);
        // The rejection carries the offending cards and the declared :combi-type.
        GdMoves.Assert(combi != null, GdMoves.ReasonKey, Keyword.intern(null, "invalid-combination"), GdMoves.CardsKey, cards, CombiTypeKey, CombiTypeKey.invoke(move));
        // The identity comparison is enough because keywords are interned, so a pass combination's
        // -type is the very :pass instance held here.
        bool pass = ((IFn)TypeVar.getRawRoot()).invoke(combi) == (object)PassKey;
        if (RT.booleanCast(firstPlay))
            GdMoves.Assert(!pass, GdMoves.ReasonKey, Keyword.intern(null, "cannot-pass"));
        else if (!pass)
        {
            // The combination to beat is the last entry of :on-turn that NonEmptyPlayCards
            // accepts, so passes after it are skipped.
            object table = ((IFn)RT.var("clojure.core", "last").getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(new nornerio.gd.NonEmptyPlayCards(), onTurn));
            // The table play is parsed through Combi with the same rules, and -higher? decides. If
            // it returns false, the :can-not-beat rejection carries both the new cards and the
            // table cards.
            GdMoves.Assert(RT.booleanCast(((IFn)HigherVar.getRawRoot()).invoke(combi, Combi(rules, table))),
                GdMoves.ReasonKey, Keyword.intern(null, "can-not-beat"), GdMoves.CardsKey, cards, TableCardsKey, GdMoves.CardsKey.invoke(table));
        }
        // The state is updated only after every check above has passed.
        return ((IFn)PlayUpdateVar.getRawRoot()).invoke(state, move, firstPlay);
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :hint-cards-count method of advance: play goes on after the hint.
/// </summary>
public class HintCardsCountAdvance : AFunction
{
    static readonly Var NextActsVar = RT.var("nornerio.gd", "next-acts-after-hint-cards-count");

    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        // next-acts-after-hint-cards-count sees the state as passed in, without this hint, because
        // C# evaluates all of Merge's arguments before Merge runs.
        return GdMoves.Merge(state, GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move), GdMoves.NextActsKey, ((IFn)NextActsVar.getRawRoot()).invoke(state, move));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :hint-finish-order method of advance; next-acts-after-hint-finish-order reads the state
/// before the hint is recorded.
/// </summary>
public class HintFinishOrderAdvance : AFunction
{
    static readonly Var NextActsVar = RT.var("nornerio.gd", "next-acts-after-hint-finish-order");

    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        return GdMoves.Merge(state, GdMoves.NextActsKey, ((IFn)NextActsVar.getRawRoot()).invoke(state, move), GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :declare-take-over method of advance: the seat named by :turn-pos leads.
/// </summary>
public class DeclareTakeOverAdvance : AFunction
{
    static readonly Keyword TurnPosKey = Keyword.intern(null, "turn-pos");

    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        // :next-acts becomes a map with a single seat, the move's :turn-pos, and that seat gets a
        // one-element vector holding GdMoves.PlayKey. No other seat has acts.
        return GdMoves.Merge(state, GdMoves.OnTurnKey, GdMoves.Conj(GdMoves.OnTurnKey.invoke(state), move), GdMoves.NextActsKey, RT.mapUniqueKeys(TurnPosKey.invoke(move), RT.vector(GdMoves.PlayKey)));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The :look-partner-cards method of advance: after looking, play goes on from the finished seat.
/// </summary>
public class LookPartnerCardsAdvance : AFunction
{
    static readonly Var NextPlayActsVar = RT.var("nornerio.gd", "next-play-acts");

    public override object invoke(object state, object move)
    {
        GdMoves.Verify(state, move);
        // onTurn is read once and used both as input to next-play-acts and as the base the move is
        // appended to, so both work from the turn without this move.
        object onTurn = GdMoves.OnTurnKey.invoke(state);
        // The move's :pos is passed as the seat that play continues from.
        object nextActs = ((IFn)NextPlayActsVar.getRawRoot()).invoke(GdMoves.RulesKey.invoke(state), GdMoves.PlayersKey.invoke(state), onTurn, GdMoves.PosKey.invoke(move));
        return GdMoves.Merge(state, GdMoves.OnTurnKey, GdMoves.Conj(onTurn, move), GdMoves.NextActsKey, nextActs);
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class gd_expr_71
    {
        /// <summary>
        /// Each of these eval methods installs one advance instance under its act name through
        /// GdVars.Advance.
        /// </summary>
        public static void eval() => GdVars.Advance("play", new PlayAdvance());
    }

    public static class gd_expr_72
    {
        public static void eval() => GdVars.Advance("hint-cards-count", new HintCardsCountAdvance());
    }

    public static class gd_expr_73
    {
        public static void eval() => GdVars.Advance("hint-finish-order", new HintFinishOrderAdvance());
    }

    public static class gd_expr_74
    {
        public static void eval() => GdVars.Advance("declare-take-over", new DeclareTakeOverAdvance());
    }

    public static class gd_expr_75
    {
        public static void eval() => GdVars.Advance("look-partner-cards", new LookPartnerCardsAdvance());
    }
}
