namespace ChinesePokerAI
{
    /// <summary>The words a player says for a play, which name the voice clips of the play.</summary>
    public static class DialectManager
    {
        static readonly string[] PointNames = { "", "", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "小王", "大王" };

        /// <summary>A single or a pair says its point ("对5"); any other combination its name.</summary>
        public static string CardTypeToDescription(TCardCombination combination, TCardNo card)
        {
            var point = PointNames[(int)card.ToPoint()];
            return combination switch
            {
                TCardCombination.cbSingle => point,
                TCardCombination.cbPair => "对" + point,
                _ => combination.ToString(),
            };
        }
    }
}
