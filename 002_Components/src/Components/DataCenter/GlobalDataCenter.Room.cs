using System.Collections.Generic;
using Components.User;
using Components.EntityHub;
using Nornerio.CoreData.User;

namespace Components.DataCenter
{
    public partial class GlobalDataCenter
    {
        private readonly Dictionary<string, UserData> _users = new Dictionary<string, UserData>();

        /// <summary>The users the app knows, by name: null for one it does not.</summary>
        public UserInfoTable UserInfos => new UserInfoTable(_users);

        /// <summary>The signed-in user's data; null before the first sign-in.</summary>
        public UserData UserData
        {
            get
            {
                if (CurrentUsername == null) return null;
                if (!_users.TryGetValue(CurrentUsername, out var data)) _users[CurrentUsername] = data = new UserData(CurrentUsername);
                return data;
            }
        }

        /// <summary>The signed-in user's properties.</summary>
        public UserPropInfo UserInfo => UserData?.UserInfo;

        /// <summary>Where the user is now.</summary>
        public UserScene NowUserScene { get; set; } = new UserScene();

        /// <summary>Whether the views show the signed-in user (not another user's home).</summary>
        public bool IsShowingSelf { get; set; } = true;

        /// <summary>Whose host room the table shows.</summary>
        public string CurrentHostUserName { get; set; }

        /// <summary>The world's objects of the app's entities.</summary>
        public UnityEntityHub EntityHub { get; } = new UnityEntityHub();

        /// <summary>Keeps a user's data.</summary>
        public void PutUser(UserData data) => _users[data.Username] = data;

        /// <summary>The known users by name.</summary>
        public readonly struct UserInfoTable
        {
            private readonly Dictionary<string, UserData> _users;

            public UserInfoTable(Dictionary<string, UserData> users) { _users = users; }

            public UserData this[string username] => username != null && _users.TryGetValue(username, out var data) ? data : null;
        }
    }
}
