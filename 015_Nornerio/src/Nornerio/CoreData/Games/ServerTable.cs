namespace Nornerio.CoreData.Games
{
    /// <summary>
    /// The table of a friend game at a game server.
    /// </summary>
    public class ServerTable
    {
    }
}
