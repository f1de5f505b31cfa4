using Nornerio.CoreData.User;

namespace Components.User
{
    /// <summary>A user's data as the app keeps it.</summary>
    public partial class UserData
    {
        public UserPropInfo UserInfo { get; internal set; }

        public UserData(string username)
        {
            UserInfo = new UserPropInfo { userName = username };
        }

        /// <summary>Sets the wuxing the app shows without asking the server; returns this data.</summary>
        public UserData SetWuxingLocally(long wuxing)
        {
            UserInfo.wuxing = wuxing;
            return this;
        }
    }
}
