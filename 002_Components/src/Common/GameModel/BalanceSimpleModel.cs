namespace Common.GameModel
{
    /// <summary>The short balance of the player's own last game: its multiple and money change.</summary>
    public class BalanceSimpleModel
    {
        public string unitName;
        public long? multiple;
        public long? moneyChange;
        public bool isWinner;
    }
}
