namespace Components.PlayerInfo
{
    /// <summary>A player's money before a change, and the change.</summary>
    public class PlayerInfoChangesModel
    {
        public long oldMoney;
        public long moneyChange;
    }
}
