namespace PokerGames.GD
{
    /// <summary>The level declared for the hand: the level card, and each camp's level (the camp playing it is active).</summary>
    public class DeclareLevelViewModel
    {
        public class Item
        {
            /// <summary>The camp's level card num, e.g. :5.</summary>
            public object Level;
            public bool IsActive;
            public bool IsSelf;
        }

        public bool Show;
        public object CurrentLevel;
        public Item[] LevelItems;
    }
}
