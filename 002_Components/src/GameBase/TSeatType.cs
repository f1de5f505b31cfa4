namespace GameBase
{
    /// <summary>A seat of the table as the player sees it: 0 is the player's own seat, the others follow round the
    /// table. Seats are counted as ints and back.</summary>
    public partial struct TSeatType
    {
        private readonly int _index;

        private TSeatType(int index)
        {
            _index = index;
        }

        public bool isSelf => _index == 0;

        public static explicit operator TSeatType(int index) => new TSeatType(index);

        public static explicit operator int(TSeatType seat) => seat._index;

        public override string ToString() => _index.ToString();
    }
}
