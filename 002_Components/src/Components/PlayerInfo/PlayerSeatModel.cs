namespace Components.PlayerInfo
{
    /// <summary>The seats of the table: how many players it has.</summary>
    public class PlayerSeatModel
    {
        public int playerCount;
    }
}
