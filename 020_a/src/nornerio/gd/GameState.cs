/*
 * Protocol-style game-state interface in which every method takes and returns untyped objects. It
 * covers turn and move queries, advancing by a move, card and combination queries, results and
 * scores, robot play, and hiding information from one player's view.
 */
using clojure.lang;
using RT = clojure.lang.RT;
namespace nornerio.gd
{
    public interface GameState
    {
        object _on_turn();
        object _next_acts();
        object _advance(object move);
        object _cards(object pos);
        object _order_by_strength(object cards);
        object _players();
        object _moves_from(object pos);
        object _end_QMARK_();
        object _game_result();
        object _combi_types(object cards);
        /// <summary>
        /// Overload of _combi_types that also takes a following type before the cards.
        /// </summary>
        object _combi_types(object following_type, object cards);
        object _player_count();
        object _summary();
        object _score();
        object _robot_move(object moves);
        object _instantiate_moves(object move, object pos);
        object _hide_move_should_not_know(object move, object player_pos);
        object _finish_orders();
        object _hide_others_hand_cards(object opts);
        object _possible_moves(object pos);
        object _on_turn_moves();
    }
}
