namespace Components.GameAction
{
    /// <summary>The effect a held game action plays at its scene; Default is the game's own.</summary>
    public enum GameAction
    {
        Default,
    }
}
