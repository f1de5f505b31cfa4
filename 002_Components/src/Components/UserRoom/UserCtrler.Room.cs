using Common.GameModel;
using Components.UI.PlayerInfo;

namespace Components.User
{
    public partial class UserCtrler : SubCtrler
    {
        /// <summary>Shows the signed-in user's info, the balances given instead of the user's own; nothing while another user is shown.</summary>
        public void RefreshUserInfo(long? forceWuxing = null, long? forceGem = null)
        {
            if (!App.database.IsShowingSelf || App.database.UserData == null) return;
            var playerModel = new PlayerModel(App.database.UserData)
            {
                status = PlayerModel.Status.Joined,
                forceWuxing = forceWuxing,
                forceGem = forceGem,
                gameType = Common.AppController.GameType,
                nameMode = UserAndAliasNameView.Mode.SwitchAliasFirst,
            };
            PushToView(playerModel);
            PushToView(new MyInfoView.Model { playerModel = playerModel });
        }

        /// <summary>The coin exchange button of the user's store; the store is not part of the room.</summary>
        public void InitExchangeCoinsView()
        {
        }

        /// <summary>The recharge buttons in a game, of the user's store; the store is not part of the room.</summary>
        public void InitRechargeViewInGame()
        {
        }
    }
}
