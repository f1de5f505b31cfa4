using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Prop;

namespace Nornerio.CoreData.Pay
{
    /// <summary>The channels a trade is paid through; the payment part adds them.</summary>
    public enum PayChannel
    {
    }

    /// <summary>A purchase of a seed: the channel it is paid through, its id there, the seed bought.</summary>
    public class PayTrade
    {
        [CommField("trade/channel")] public PayChannel payChannel;
        [CommField("trade/id")] public string tradeId;
        [CommField("trade/seed")] public PropertySeed seed;
        [CommField("seed/iap-product-id")] public string iapProductId;
    }
}
