namespace norsavel.big_two.combination
{
    /// <summary>
    /// The interface of the protocol norsavel.big-two.combination/Combination: the type of a set
    /// of cards, the strength of that type and the rank of the cards within it.
    /// </summary>
    public interface Combination
    {
        object _type();
        object _strength();
        object _strength(object type);
        object _rank();
        object _rank(object type);
        object _type_table();
    }

    /// <summary>
    /// The interface of the protocol norsavel.big-two.combination/Hand: a player's cards.
    /// </summary>
    public interface Hand
    {
        object _contains_QMARK_(object cards);
    }
}
