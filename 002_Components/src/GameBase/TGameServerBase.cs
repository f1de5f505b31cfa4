namespace GameBase
{
    /// <summary>A game server the client plays on.</summary>
    public class TGameServerBase
    {
        /// <summary>The server's id as the analytics may carry it.</summary>
        public string safeId;
    }
}
