namespace Components
{
    /// <summary>
    /// Enters the games of the servers' fields (App.GameLoader). Partial: the entering is with the game
    /// entrance.
    /// </summary>
    public partial class GameLoader
    {
    }
}
