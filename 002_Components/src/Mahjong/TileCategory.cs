namespace Mahjong
{
    /// <summary>
    /// The suit or honour group a tile code belongs to; None stands for "no category yet".
    /// </summary>
    public enum TileCategory
    {
        None,
        Wan,
        Tiao,
        Tong,
        Wind,
        Dragon,
        Flower,
    }
}
