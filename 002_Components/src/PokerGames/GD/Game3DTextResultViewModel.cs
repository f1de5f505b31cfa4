namespace PokerGames.GD
{
    /// <summary>The hand's result in words over the table (e.g. 双下), for the winners or the losers.</summary>
    public class Game3DTextResultViewModel
    {
        public bool Show;
        public string ResultName;
        public bool AsWinner;
    }
}
