using Components.User;

namespace Components.DataCenter
{
    public partial class GlobalDataCenter
    {
        private UserData _userData;

        /// <summary>The signed-in user's data, made when a user is first signed in; null before.</summary>
        public UserData UserData
        {
            get
            {
                if (CurrentUsername == null)
                    return null;
                if (_userData == null || _userData.UserInfo.userName != CurrentUsername)
                    _userData = new UserData(CurrentUsername);
                return _userData;
            }
        }
    }
}
