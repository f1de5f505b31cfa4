namespace Common.GameModel
{
    /// <summary>Flags shown at the seats.</summary>
    public static class Flag
    {
        /// <summary>The team flag of a view seat: style 2 for the player's own camp, 3 for the other.</summary>
        public class TeamFlag
        {
            public readonly int viewSeat;
            public readonly int style;

            public TeamFlag(int viewSeat, int style)
            {
                this.viewSeat = viewSeat;
                this.style = style;
            }
        }
    }
}
