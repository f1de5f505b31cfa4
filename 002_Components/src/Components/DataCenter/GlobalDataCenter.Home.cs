using System.Collections.Generic;
using Components.User;
using Nornerio.CoreData.User;

namespace Components.DataCenter
{
    /// <summary>
    /// The users' data the app keeps (each user's properties as the server gave them last), the scene the user is
    /// in, and the app's states the home and the entrance read.
    /// </summary>
    public partial class GlobalDataCenter
    {
        private readonly Dictionary<string, UserData> _users = new Dictionary<string, UserData>();

        /// <summary>The data of the user (the signed-in user's is UserData); a user not synced yet has empty properties.</summary>
        public UserData GetUserData(string username)
        {
            if (username == null) return null;
            if (username == CurrentUsername) return UserData;
            if (!_users.TryGetValue(username, out var data)) _users[username] = data = new UserData(username);
            return data;
        }

        /// <summary>The signed-in user's properties.</summary>
        public UserPropInfo UserInfo => UserData?.UserInfo;

        /// <summary>The signed-in user's wuxing (the money played with).</summary>
        public long Wuxing => UserInfo?.wuxing ?? 0;

        public long Gem => UserInfo?.gem ?? 0;

        /// <summary>The app shows the signed-in user's home and room, not a friend's.</summary>
        public bool IsShowingSelf { get; set; } = true;

        /// <summary>The user of the host room shown at the table.</summary>
        public string CurrentHostUserName { get; set; }

        /// <summary>The player queues at the room's game server.</summary>
        public bool IsQueuing { get; set; }

        /// <summary>A view asks the entrance list to keep out of the way for a while.</summary>
        public bool NeedTempHideEntranceUI { get; set; }

        public bool isInHome => App.SceneLoader.NowSceneName == SceneType.Home;

        /// <summary>Where the user is: the scene, and in a room the game and its field.</summary>
        public UserScene NowUserScene { get; internal set; } = new UserScene { SceneType = SceneType.GlobalDefault };
    }
}
