namespace ChinesePokerAI
{
    /// <summary>The point of a card, whatever its suit: 2 to ace, then the small (black) and big (red) joker.</summary>
    public enum TUCardNo
    {
        ucNone = 0,
        uc2 = 2,
        uc3 = 3,
        uc4 = 4,
        uc5 = 5,
        uc6 = 6,
        uc7 = 7,
        uc8 = 8,
        uc9 = 9,
        uc10 = 10,
        ucJ = 11,
        ucQ = 12,
        ucK = 13,
        ucA = 14,
        ucBlackJoker = 15,
        ucRedJoker = 16,
    }
}
