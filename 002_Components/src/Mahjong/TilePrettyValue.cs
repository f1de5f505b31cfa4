namespace Mahjong
{
    /// <summary>
    /// A tile code read as its category. Codes 1-9, 10-18 and 19-27 are the three suits, 28-31 the
    /// winds, 32-34 the dragons and the codes above them the flowers.
    /// </summary>
    public struct TilePrettyValue
    {
        public readonly int code;
        public readonly TileCategory category;

        public TilePrettyValue(int code)
        {
            this.code = code;
            category = code < 1 ? TileCategory.None
                : code <= 9 ? TileCategory.Wan
                : code <= 18 ? TileCategory.Tiao
                : code <= 27 ? TileCategory.Tong
                : code <= 31 ? TileCategory.Wind
                : code <= 34 ? TileCategory.Dragon
                : TileCategory.Flower;
        }
    }
}
