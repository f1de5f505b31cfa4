using Nornerio.CoreData.Pattern;

namespace Components.Extend
{
    /// <summary>
    /// The channel the app is delivered through; the bind name is how the server's events name it.
    /// </summary>
    public enum AppDeliveryChannel
    {
        [CommField("delivery-channel/official")] Official,
    }
}
