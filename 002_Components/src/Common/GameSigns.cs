namespace Common
{
    /// <summary>The signs of the games, as ExtendServerGameType gives them.</summary>
    public static class GameSigns
    {
        /// <summary>The legacy games whose players have a grade (ranked games).</summary>
        public static readonly string[] LegacyGamesWithGrade = { "Type23ch" };
    }
}
