using Components.User;

namespace Components.GlobalScene
{
    public partial class GlobalSceneController
    {
        /// <summary>The signed-in user's views: info, balances and their buttons.</summary>
        public UserCtrler userCtrler { get; } = new UserCtrler();
    }
}
