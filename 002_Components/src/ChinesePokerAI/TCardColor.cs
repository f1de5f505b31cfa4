namespace ChinesePokerAI
{
    /// <summary>The suit of a card; jokers have the joker colour.</summary>
    public enum TCardColor
    {
        ccNone = 0,
        ccDiamond = 1,
        ccClub = 2,
        ccHeart = 3,
        ccSpade = 4,
        ccJoker = 5,
    }
}
