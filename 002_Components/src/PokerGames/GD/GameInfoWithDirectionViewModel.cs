namespace PokerGames.GD
{
    /// <summary>A note of the game pointing at the table's angle of a seat (e.g. who takes over the lead).</summary>
    public class GameInfoWithDirectionViewModel
    {
        public bool Show;
        public string InfoText;
        public int DirectionAngleIdx;
    }
}
