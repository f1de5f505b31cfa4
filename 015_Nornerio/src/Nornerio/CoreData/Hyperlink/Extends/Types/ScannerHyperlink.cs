namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The QR code scanner.
    /// </summary>
    public class ScannerHyperlink : IHyperlink
    {
    }
}
