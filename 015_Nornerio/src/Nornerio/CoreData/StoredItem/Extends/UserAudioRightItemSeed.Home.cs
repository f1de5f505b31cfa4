namespace Nornerio.CoreData.StoredItem.Extends
{
    /// <summary>The seed of an item giving the right to a piece of music; the stored items' part gives it its data.</summary>
    public partial class UserAudioRightItemSeed
    {
    }
}
