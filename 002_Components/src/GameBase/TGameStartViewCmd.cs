namespace GameBase
{
    /// <summary>A game of the room starts.</summary>
    public class TGameStartViewCmd
    {
    }
}
