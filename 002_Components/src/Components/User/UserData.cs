using Nornerio.CoreData.User;

namespace Components.User
{
    /// <summary>A user the app knows: the name, the user's info and balance, and when that info was loaded.</summary>
    public partial class UserData
    {
        /// <summary>A seat's user the app does not know.</summary>
        public static readonly UserData UnknownUser = new UserData(null);

        public readonly string Username;
        /// <summary>The user's properties; null for no user.</summary>
        public UserPropInfo UserInfo { get; internal set; }
        /// <summary>The time (ms) the info came from the server; null until it comes. A change stamped before it is stale.</summary>
        public long? UserInfoVersion { get; internal set; }

        public UserData(string username)
        {
            Username = username;
            UserInfo = username == null ? null : new UserPropInfo { userName = username };
        }

        /// <summary>The same properties, as the prop parts read them.</summary>
        public UserPropInfo PropInfo => UserInfo;

        /// <summary>Sets the wuxing the app shows without asking the server; returns this data.</summary>
        public UserData SetWuxingLocally(long wuxing)
        {
            if (UserInfo != null) UserInfo.wuxing = wuxing;
            return this;
        }
    }
}
