namespace Nornerio.CoreData.Games
{
    /// <summary>
    /// One entry of the game server list.
    /// </summary>
    public class GameServerCommData
    {
    }
}
