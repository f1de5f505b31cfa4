namespace norsavel.big_two.state
{
    /// <summary>
    /// The interface of the protocol norsavel.big-two.state/GameState.
    /// </summary>
    public interface GameState
    {
        object _update(object move);
        object _on_table();
        object _player_count();
        object _hand_of(object pos);
        object _on_turn();
        object _break_rules_QMARK_(object move);
    }
}
