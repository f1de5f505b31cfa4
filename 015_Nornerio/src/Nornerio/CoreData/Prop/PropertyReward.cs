using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Prop
{
    /// <summary>A reward given to a user: what it is, and how much.</summary>
    public class PropertyReward
    {
        [CommField("reward/type")] public string type;
        [CommField("reward/amount")] public long amount;
    }
}
