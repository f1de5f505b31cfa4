using Nornerio.CoreData.Prop;

namespace Components.GlobalScene
{
    /// <summary>
    /// The prop store. Partial: here the purchase a hyperlink starts.
    /// </summary>
    public partial class PropStoreCtrler : SubCtrler
    {
        /// <summary>The store's purchase of a seed, for the player to confirm.</summary>
        public class BuyModel
        {
            public PropertySeed seed;
        }

        public void OnBuySeed(PropertySeed seed) => PushToViewNoBlocking(new BuyModel { seed = seed });
    }
}
