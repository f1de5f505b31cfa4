using System.Collections.Generic;
using clojure.lang;
using norsavel.big_two.state;

/// <summary>
/// Namespace norsavel.big-two.state: the state of a Big Two hand (BTGameState) and how a move
/// changes it. players holds each seat's {:combi hand}; on-table the plays on the table, the one to
/// beat first ({:pos :cards}); on-turn the moves of the current trick, the latest first; next-pos
/// the seat to move; move-cnt the moves made; rules the rules map.
/// </summary>
public static class BTGameStateInitializer
{
    public static void Initialize()
    {
        global::a.big_two.state_expr_0.eval();
        global::a.big_two.state_expr_1.eval();
        global::a.big_two.state_expr_2.eval();
    }
}

/// <summary>
/// The fns of the protocol GameState: each calls the method of the same name on the state.
/// </summary>
public class GameStateUpdateFn : AFunction
{
    public override object invoke(object s, object move) => ((GameState)s)._update(move);
    public override bool HasArity(int n) => n == 2;
}
public class GameStateOnTableFn : AFunction
{
    public override object invoke(object s) => ((GameState)s)._on_table();
    public override bool HasArity(int n) => n == 1;
}
public class GameStatePlayerCountFn : AFunction
{
    public override object invoke(object s) => ((GameState)s)._player_count();
    public override bool HasArity(int n) => n == 1;
}
public class GameStateHandOfFn : AFunction
{
    public override object invoke(object s, object pos) => ((GameState)s)._hand_of(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GameStateOnTurnFn : AFunction
{
    public override object invoke(object s) => ((GameState)s)._on_turn();
    public override bool HasArity(int n) => n == 1;
}
public class GameStateBreakRulesFn : AFunction
{
    public override object invoke(object s, object move) => ((GameState)s)._break_rules_QMARK_(move);
    public override bool HasArity(int n) => n == 2;
}

public class BTGameStateConstructor : AFunction
{
    public override object invoke(object players, object onTable, object onTurn, object nextPos, object moveCnt, object gameOver, object rules) =>
        new BTGameState(players, onTable, onTurn, nextPos, moveCnt, gameOver, rules);
    public override bool HasArity(int n) => n == 7;
}
public class BTGameStateFromMap : AFunction
{
    internal static Var IntoVar = RT.var("clojure.core", "into");

    public override object invoke(object m) => BTGameState.create((IPersistentMap)(m is MapEquivalence ? m : ((IFn)IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, m)));
    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (pass? move): a move without cards.
/// </summary>
public class PassPredicate : AFunction
{
    internal static Keyword CardsKey = Keyword.intern(null, "cards");

    public override object invoke(object move) => RT.seq(((IFn)CardsKey).invoke(move)) == null;
    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (pass-enabled? s): passing is allowed unless the table is fresh (nothing to beat).
/// </summary>
public class PassEnabledPredicate : AFunction
{
    internal static Var OnTableVar = RT.var("norsavel.big-two.state", "-on-table");
    internal static Var EmptyCombiVar = RT.var("norsavel.big-two.combination", "empty-combi?");

    public override object invoke(object s) => !RT.booleanCast(((IFn)EmptyCombiVar.getRawRoot()).invoke(((IFn)OnTableVar.getRawRoot()).invoke(s)));
    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (pass-valid? s move): true unless move is a pass that pass-enabled? forbids.
/// </summary>
public class PassValidPredicate : AFunction
{
    internal static Var PassVar = RT.var("norsavel.big-two.state", "pass?");
    internal static Var PassEnabledVar = RT.var("norsavel.big-two.state", "pass-enabled?");

    public override object invoke(object s, object move) => !RT.booleanCast(((IFn)PassVar.getRawRoot()).invoke(move)) || RT.booleanCast(((IFn)PassEnabledVar.getRawRoot()).invoke(s));
    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (first-move-valid? s move): the first move of a hand must include the rules' :start-card when
/// the mover holds it.
/// </summary>
public class FirstMoveValidPredicate : AFunction
{
    internal static Keyword IdKey = Keyword.intern(null, "id");
    internal static Keyword CardsKey = Keyword.intern(null, "cards");
    internal static Keyword PosKey = Keyword.intern(null, "pos");
    internal static Keyword StartCardKey = Keyword.intern(null, "start-card");
    internal static Var HandOfVar = RT.var("norsavel.big-two.state", "-hand-of");

    static bool Holds(object cards, object card)
    {
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            if (Util.equiv(((IFn)IdKey).invoke(s.first()), ((IFn)IdKey).invoke(card))) return true;
        return false;
    }

    public override object invoke(object s, object move)
    {
        var state = (BTGameState)s;
        object startCard = RT.get(state.rules, StartCardKey);
        if (RT.longCast(state.MoveCount) > 0 || startCard == null) return true;
        return Holds(((IFn)CardsKey).invoke(move), startCard) || !Holds(((IFn)CardsKey).invoke(((IFn)HandOfVar.getRawRoot()).invoke(s, ((IFn)PosKey).invoke(move))), startCard);
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (last-move? s move): whether move plays the mover's last cards, which ends the hand.
/// </summary>
public class LastMovePredicate : AFunction
{
    internal static Keyword CardsKey = Keyword.intern(null, "cards");
    internal static Keyword PosKey = Keyword.intern(null, "pos");
    internal static Var HandOfVar = RT.var("norsavel.big-two.state", "-hand-of");

    public override object invoke(object s, object move)
    {
        int played = RT.count(((IFn)CardsKey).invoke(move));
        return played > 0 && played == RT.count(((IFn)CardsKey).invoke(((IFn)HandOfVar.getRawRoot()).invoke(s, ((IFn)PosKey).invoke(move))));
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (update-players s move): the players with the played cards taken out of the mover's hand.
/// </summary>
public class UpdatePlayersFunction : AFunction
{
    internal static Keyword CardsKey = Keyword.intern(null, "cards");
    internal static Keyword PosKey = Keyword.intern(null, "pos");
    internal static Keyword CombiKey = Keyword.intern(null, "combi");
    internal static Var CardsMinusVar = RT.var("norsavel.big-two.combination", "cards-minus");
    internal static Var VecVar = RT.var("clojure.core", "vec");

    public override object invoke(object s, object move)
    {
        var state = (BTGameState)s;
        object pos = ((IFn)PosKey).invoke(move);
        object player = RT.get(state.players, pos);
        object hand = ((IFn)CombiKey).invoke(player);
        object left = ((IFn)VecVar.getRawRoot()).invoke(((IFn)CardsMinusVar.getRawRoot()).invoke(((IFn)CardsKey).invoke(hand), ((IFn)CardsKey).invoke(move)));
        return RT.assoc(state.players, pos, RT.assoc(player, CombiKey, RT.assoc(hand, CardsKey, left)));
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (update-on-table n on-table move): a play goes on top of the table; a pass repeats the top, so
/// once the top is there n times (its player and n - 1 passes) the table is cleared and that
/// player leads again. At most n entries are kept.
/// </summary>
public class UpdateOnTableFunction : AFunction
{
    internal static Keyword CardsKey = Keyword.intern(null, "cards");
    internal static Keyword PosKey = Keyword.intern(null, "pos");
    internal static Var PassVar = RT.var("norsavel.big-two.state", "pass?");

    public override object invoke(object n, object onTable, object move)
    {
        object top = RT.booleanCast(((IFn)PassVar.getRawRoot()).invoke(move)) ? RT.first(onTable) : RT.mapUniqueKeys(PosKey, ((IFn)PosKey).invoke(move), CardsKey, ((IFn)CardsKey).invoke(move));
        var table = new List<object> { top };
        bool repeated = true;
        for (ISeq s = RT.seq(onTable); s != null && table.Count < RT.longCast(n); s = s.next())
        {
            table.Add(s.first());
            repeated = repeated && Util.equiv(top, s.first());
        }
        return repeated && table.Count == RT.longCast(n) ? PersistentList.EMPTY : PersistentList.create(table);
    }

    public override bool HasArity(int n) => n == 3;
}

/// <summary>
/// (update-on-turn on-turn move next-pos fresh?): the move, made by next-pos, put first in the
/// trick's moves; it starts a new trick when the table was fresh.
/// </summary>
public class UpdateOnTurnFunction : AFunction
{
    internal static Keyword CardsKey = Keyword.intern(null, "cards");
    internal static Keyword PosKey = Keyword.intern(null, "pos");

    public override object invoke(object onTurn, object move, object nextPos, object fresh)
    {
        object m = RT.mapUniqueKeys(PosKey, nextPos, CardsKey, ((IFn)CardsKey).invoke(move));
        return RT.booleanCast(fresh) ? RT.list(m) : RT.cons(m, onTurn);
    }

    public override bool HasArity(int n) => n == 4;
}

/// <summary>
/// (update-next-pos next-pos n): the next of n seats.
/// </summary>
public class UpdateNextPosFunction : AFunction
{
    public override object invoke(object nextPos, object n) => (RT.longCast(nextPos) + 1) % RT.longCast(n);
    public override bool HasArity(int n) => n == 2;
}

namespace a.big_two
{
    public static class state_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.state"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            ((IFn)RT.var("clojure.core", "require").getRawRoot()).invoke(Symbol.intern(null, "clojure.walk"), Symbol.intern(null, "norsavel.poker-utils.card"),
                Symbol.intern(null, "norsavel.big-two.combination"), Symbol.intern(null, "norsavel.big-two.utils"));
        }
    }

    /// <summary>
    /// (defprotocol GameState ...) and (defrecord BTGameState [...] ...).
    /// </summary>
    public static class state_expr_1
    {
        public static void eval()
        {
            RT.var("norsavel.big-two.state", "-update").bindRoot(new GameStateUpdateFn());
            RT.var("norsavel.big-two.state", "-on-table").bindRoot(new GameStateOnTableFn());
            RT.var("norsavel.big-two.state", "-player-count").bindRoot(new GameStatePlayerCountFn());
            RT.var("norsavel.big-two.state", "-hand-of").bindRoot(new GameStateHandOfFn());
            RT.var("norsavel.big-two.state", "-on-turn").bindRoot(new GameStateOnTurnFn());
            RT.var("norsavel.big-two.state", "-break-rules?").bindRoot(new GameStateBreakRulesFn());
            RT.var("norsavel.big-two.state", "->BTGameState").bindRoot(new BTGameStateConstructor());
            RT.var("norsavel.big-two.state", "map->BTGameState").bindRoot(new BTGameStateFromMap());
        }
    }

    public static class state_expr_2
    {
        public static void eval()
        {
            RT.var("norsavel.big-two.state", "pass?").bindRoot(new PassPredicate());
            RT.var("norsavel.big-two.state", "pass-enabled?").bindRoot(new PassEnabledPredicate());
            RT.var("norsavel.big-two.state", "pass-valid?").bindRoot(new PassValidPredicate());
            RT.var("norsavel.big-two.state", "first-move-valid?").bindRoot(new FirstMoveValidPredicate());
            RT.var("norsavel.big-two.state", "last-move?").bindRoot(new LastMovePredicate());
            RT.var("norsavel.big-two.state", "update-players").bindRoot(new UpdatePlayersFunction());
            RT.var("norsavel.big-two.state", "update-on-table").bindRoot(new UpdateOnTableFunction());
            RT.var("norsavel.big-two.state", "update-on-turn").bindRoot(new UpdateOnTurnFunction());
            RT.var("norsavel.big-two.state", "update-next-pos").bindRoot(new UpdateNextPosFunction());
        }
    }
}
