namespace Nornerio.CoreData.Hyperlink
{
    /// <summary>
    /// A typed hyperlink: what the app opens with the opener of the link's type.
    /// </summary>
    [HyperlinkTypeMapper]
    public interface IHyperlink
    {
    }
}
