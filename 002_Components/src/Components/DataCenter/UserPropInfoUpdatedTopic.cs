using Nornerio.CoreData.User;

namespace Components.DataCenter
{
    /// <summary>A user's info changed: the info before and after.</summary>
    public class UserPropInfoUpdatedTopic
    {
        public UserPropInfo OldUserInfo;
        public UserPropInfo NewUserInfo;
    }
}
