using clojure.lang;

namespace ChinesePokerAI
{
    /// <summary>The cards of a point and a suit (the rules engines' suit, e.g. :h); the wild card of a Guandan hand.</summary>
    public struct CardCondition
    {
        public TUCardNo Num;
        public Keyword Suit;
    }
}
