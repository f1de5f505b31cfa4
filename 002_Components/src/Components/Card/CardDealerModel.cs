namespace Components.Card
{
    /// <summary>The deal's animation, of count cards in all; none for history replayed.</summary>
    public class CardDealerModel
    {
        public readonly int count;
        public readonly bool inGameHistory;

        public CardDealerModel(int count, bool inGameHistory)
        {
            this.count = count;
            this.inGameHistory = inGameHistory;
        }
    }
}
