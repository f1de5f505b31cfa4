using Components.DataCenter;
using Nornerio.CoreData.User;

namespace GameBase
{
    /// <summary>A player at a room's table, by name.</summary>
    public class TGameRoomCharacter
    {
        public string m_Name;

        /// <summary>What the player's voice is chosen by: the sex and the region of the user's info.</summary>
        public class TVoiceInfo
        {
            public TSex sex;
            public UserRegion region;
        }

        /// <summary>From the user's info in the database; an unknown user has an unknown sex and no region's voice.</summary>
        public TVoiceInfo VoiceInfo
        {
            get
            {
                var info = App.database.UserInfos[m_Name]?.UserInfo;
                return new TVoiceInfo { sex = info.GetSex(), region = (info?.region).ToRegion() };
            }
        }
    }
}
