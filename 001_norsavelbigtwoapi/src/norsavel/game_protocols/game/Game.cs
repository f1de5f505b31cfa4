/*
 * Declares the CLR interface behind the Game protocol, with one method per protocol fn. Each
 * method takes that fn's arguments after the game and returns object. The wrapper fns in the
 * protocol namespace cast the game to this interface before calling, so a type takes part in the
 * protocol only by implementing it.
 */
namespace norsavel.game_protocols.game
{
    /// <summary>
    /// The interface of the protocol norsavel.game-protocols.game/Game: what a rules engine answers
    /// through the -xxx protocol fns. Implemented by BTGame, GdGame and MetaGame.
    /// </summary>
    public interface Game
    {
        object _advance(object move);
        object _cards(object pos);
        object _combi_type(object cards);
        /// <summary>
        /// Two overloads serve the two arities of -combi-types, with and without option.
        /// </summary>
        object _combi_types(object cards);
        object _combi_types(object cards, object option);
        object _end_QMARK_();
        object _hand_of(object pos);
        object _hide_others_hand_cards(object pos);
        object _hide_should_not_know(object pos, object kind, object target);
        object _instantiate_moves(object pos, object plays);
        object _moves_from(object plays);
        object _next_act();
        object _next_acts();
        object _next_pos();
        object _on_table();
        object _on_turn();
        object _on_turn_moves();
        object _order_by_strength(object cards);
        object _player_count();
        object _plays_from(object moves);
        object _possible_moves(object pos);
        object _possible_plays(object pos);
        object _properties();
        object _robot_move(object pos, object moves);
        object _robot_play(object pos, object plays);
        object _score();
        object _sub_game_end_QMARK_();
        object _summary();
        object _winner();
    }
}
