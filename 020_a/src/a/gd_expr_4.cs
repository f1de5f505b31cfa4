/*
 * Binds the GameState protocol var and the functions that call each GameState method. gd_expr_4
 * binds GameState to a map naming the protocol and its interface type. gd_expr_5 then binds each
 * protocol function name to a GameStateProtocolFn whose delegates call the matching method. These
 * functions cast their first argument to GameState, so only values implementing that interface can
 * be passed.
 */
using System;
using clojure.lang;
using nornerio.gd;

/// <summary>
/// A GameState protocol function: calls Method on the state, passing the other arguments.
/// </summary>
public class GameStateProtocolFn : AFunction
{
    /// <summary>
    /// Each field serves one arity, where the arity counts the state argument too; a field left
    /// null marks that arity as unsupported.
    /// </summary>
    internal Func<GameState, object> Method1;
    internal Func<GameState, object, object> Method2;
    internal Func<GameState, object, object, object> Method3;

    /// <summary>
    /// Casts directly, so any value that is not a GameState throws InvalidCastException.
    /// </summary>
    public override object invoke(object state) => Method1((GameState)state);

    public override object invoke(object state, object a) => Method2((GameState)state, a);

    public override object invoke(object state, object a, object b) => Method3((GameState)state, a, b);

    /// <summary>
    /// Reports only the arities whose delegate is set, since the invoke overloads themselves do not
    /// check for a null delegate.
    /// </summary>
    public override bool HasArity(int arity) =>
        (arity == 1 && Method1 != null) || (arity == 2 && Method2 != null) || (arity == 3 && Method3 != null);
}

namespace a
{
    public static class gd_expr_4
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd", "GameState");
            // :on holds the protocol's name as a symbol and :on-interface the GameState type.
            v.bindRoot(RT.mapUniqueKeys(Keyword.intern(null, "on"), Symbol.intern(null, "nornerio.gd.GameState"), Keyword.intern(null, "on-interface"), typeof(GameState)));
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "doc"), "牌局状态"));
        }
    }

    public static class gd_expr_5
    {
        static void Def(string name, GameStateProtocolFn fn)
        {
            RT.var("nornerio.gd", name).bindRoot(fn);
        }

        public static void eval()
        {
            // Each name gets exactly the arities its method takes. -combi-types sets both Method2
            // and Method3, so it accepts an optional opts argument.
            Def("-on-turn", new GameStateProtocolFn { Method1 = s => s._on_turn() });
            Def("-next-acts", new GameStateProtocolFn { Method1 = s => s._next_acts() });
            Def("-advance", new GameStateProtocolFn { Method2 = (s, move) => s._advance(move) });
            Def("-cards", new GameStateProtocolFn { Method2 = (s, query) => s._cards(query) });
            Def("-order-by-strength", new GameStateProtocolFn { Method2 = (s, combis) => s._order_by_strength(combis) });
            Def("-players", new GameStateProtocolFn { Method1 = s => s._players() });
            Def("-moves-from", new GameStateProtocolFn { Method2 = (s, cards) => s._moves_from(cards) });
            Def("-end?", new GameStateProtocolFn { Method1 = s => s._end_QMARK_() });
            Def("-game-result", new GameStateProtocolFn { Method1 = s => s._game_result() });
            Def("-combi-types", new GameStateProtocolFn { Method2 = (s, cards) => s._combi_types(cards), Method3 = (s, cards, opts) => s._combi_types(cards, opts) });
            Def("-player-count", new GameStateProtocolFn { Method1 = s => s._player_count() });
            Def("-summary", new GameStateProtocolFn { Method1 = s => s._summary() });
            Def("-score", new GameStateProtocolFn { Method1 = s => s._score() });
            Def("-robot-move", new GameStateProtocolFn { Method2 = (s, pos) => s._robot_move(pos) });
            Def("-instantiate-moves", new GameStateProtocolFn { Method3 = (s, moves, cards) => s._instantiate_moves(moves, cards) });
            Def("-hide-move-should-not-know", new GameStateProtocolFn { Method3 = (s, pos, move) => s._hide_move_should_not_know(pos, move) });
            Def("-finish-orders", new GameStateProtocolFn { Method1 = s => s._finish_orders() });
            Def("-hide-others-hand-cards", new GameStateProtocolFn { Method2 = (s, pos) => s._hide_others_hand_cards(pos) });
            Def("-possible-moves", new GameStateProtocolFn { Method2 = (s, pos) => s._possible_moves(pos) });
            Def("-on-turn-moves", new GameStateProtocolFn { Method1 = s => s._on_turn_moves() });
        }
    }
}
