using Components.User;

namespace Common.GameModel
{
    /// <summary>A player as the views show one: the player's data.</summary>
    public partial class PlayerModel
    {
        public UserData userData;

        public PlayerModel(UserData userData)
        {
            this.userData = userData;
        }
    }
}
