using System.Collections.Generic;
using Components.User;
using Components.EntityHub;

namespace Components.DataCenter
{
    public partial class GlobalDataCenter
    {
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
