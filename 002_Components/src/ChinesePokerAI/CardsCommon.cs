namespace ChinesePokerAI
{
    /// <summary>Makes and takes apart card numbers (TCardNo = colour * 100 + point).</summary>
    public static class CardsCommon
    {
        public static TCardNo NewCard(TCardColor color, TUCardNo point) => (TCardNo)((int)color * 100 + (int)point);

        public static TUCardNo ToPoint(this TCardNo card) => (TUCardNo)((int)card % 100);

        public static TCardColor ToColor(this TCardNo card) => (TCardColor)((int)card / 100);

        /// <summary>The colour as the rules engines name suits: :d :c :h :s, :j for jokers.</summary>
        public static clojure.lang.Keyword ColorToSuit(this TCardColor color) => clojure.lang.Keyword.intern(null, color switch
        {
            TCardColor.ccDiamond => "d",
            TCardColor.ccClub => "c",
            TCardColor.ccHeart => "h",
            TCardColor.ccSpade => "s",
            TCardColor.ccJoker => "j",
            _ => "",
        });
    }
}
