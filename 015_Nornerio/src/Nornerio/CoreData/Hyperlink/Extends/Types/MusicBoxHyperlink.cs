namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The music box.
    /// </summary>
    public class MusicBoxHyperlink : IHyperlink
    {
    }
}
