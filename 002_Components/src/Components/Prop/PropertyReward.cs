using Nornerio.CoreData.Pattern;

namespace Components.Prop
{
    /// <summary>What a reward gives.</summary>
    public enum PropertyRewardType
    {
        None,
        Wuxing,
        Gem,
    }

    /// <summary>A reward the user got: of wuxing or of gems, with its amounts.</summary>
    public class PropertyReward
    {
        [CommField("reward/type")] public PropertyRewardType type;
        public long wuxingAmount;
        public long gemAmount;
    }
}
