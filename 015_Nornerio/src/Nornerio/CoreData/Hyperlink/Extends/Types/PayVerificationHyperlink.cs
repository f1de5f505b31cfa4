namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The check of a payment.
    /// </summary>
    public class PayVerificationHyperlink : IHyperlink
    {
    }
}
