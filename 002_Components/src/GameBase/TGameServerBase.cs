namespace GameBase
{
    /// <summary>
    /// The game server (a field) a room joins. Partial: its data is with the rooms that read it.
    /// </summary>
    public partial class TGameServerBase
    {
        /// <summary>The server's id as the analytics may carry it.</summary>
        public string safeId;
    }
}
