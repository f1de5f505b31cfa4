namespace GameBase
{
    /// <summary>
    /// A seat as the table shows it: its view index, 0 being the player's own seat at the bottom, the others
    /// counterclockwise from there.
    /// </summary>
    public struct TSeatType
    {
        public readonly int index;

        public TSeatType(int index) { this.index = index; }

        public bool isSelf => index == 0;

        public static explicit operator TSeatType(int index) => new TSeatType(index);
        public static explicit operator int(TSeatType seat) => seat.index;

        public override string ToString() => "seat " + index;
    }
}
