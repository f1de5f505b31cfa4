namespace GameBase
{
    /// <summary>
    /// The game server (a field) a room joins. Partial: its data is with the rooms that read it.
    /// </summary>
    public partial class TGameServerBase
    {
    }
}
