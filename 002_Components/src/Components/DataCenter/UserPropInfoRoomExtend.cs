using Components.DataCenter;
using GameBase;
using Nornerio.CoreData.StoredItem.Extends.GameAction;
using Nornerio.CoreData.User;

namespace Components.DataCenter
{
    /// <summary>A user's region, by its code.</summary>
    public class UserRegion
    {
        /// <summary>The region of no code: the common speech.</summary>
        public const string CommonRegionId = "0000";

        public string regionID;
    }

    /// <summary>What the room reads from a user's properties.</summary>
    public static class UserPropInfoRoomExtend
    {
        /// <summary>Unknown for no info or no sex given.</summary>
        public static TSex GetSex(this UserPropInfo info) => info?.sex switch
        {
            "male" => TSex.sxMale,
            "female" => TSex.sxFemale,
            _ => TSex.sxUnknown,
        };

        /// <summary>The region of a code; no code is the common one.</summary>
        public static UserRegion ToRegion(this string regionCode) => new UserRegion { regionID = string.IsNullOrEmpty(regionCode) ? UserRegion.CommonRegionId : regionCode };

        /// <summary>
        /// The user's action for a scene of the game (e.g. a bomb's effect), from the game actions the user
        /// holds; null when the user holds none for it. The user's properties here carry no held game actions.
        /// </summary>
        public static Components.GameAction.GameAction? GetValidGameAction(this UserPropInfo info, GlobalDataCenter db, StoredGameActionScene scene) => null;
    }
}
