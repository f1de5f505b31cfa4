namespace GameBase
{
    /// <summary>The server's numbered game states.</summary>
    public static class num4game
    {
        /// <summary>A player's state as the server numbers it.</summary>
        public enum TUserState
        {
        }
    }
}
