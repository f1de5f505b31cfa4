/*
 * Names the kinds of card combination a play can form, from none and single cards up to bombs.
 */
namespace ChinesePokerAI
{
    /// <summary>The combinations cards are played in.</summary>
    public enum TCardCombination
    {
        cbNone,
        cbSingle,
        cbPair,
        cbTriple,
        cbStraight,
        cbFlush,
        cbFullHouse,
        cbConnectedPairs,
        cbConnectedTriples,
        cbFourOfAKind,
        cbStraightFlush,
        cbBomb,
        cbKingBomb,
    }
}
