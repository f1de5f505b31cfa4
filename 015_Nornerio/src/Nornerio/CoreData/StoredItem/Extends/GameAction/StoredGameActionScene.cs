namespace Nornerio.CoreData.StoredItem.Extends.GameAction
{
    /// <summary>The moments of a game a held game action plays at; Invalid for a play that has none.</summary>
    public enum StoredGameActionScene
    {
        Invalid,
        Bomb,
        StraightFlush,
        BlackWhiteKingBomb,
    }
}
