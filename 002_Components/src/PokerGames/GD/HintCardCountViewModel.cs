namespace PokerGames.GD
{
    /// <summary>The count of cards left in a hand, at the table's angle of its seat (or all angles).</summary>
    public class HintCardCountViewModel
    {
        public bool Show;
        public bool ForAll;
        public int ForAngleIdx;
        public int Count;
        public string Unit;
    }
}
