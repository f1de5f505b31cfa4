using Components.User;
using Components.UI.PlayerInfo;

namespace Common.GameModel
{
    /// <summary>
    /// A player at a view seat of the table, with the user's data, the player's status and game, how the name
    /// shows, and the balances to show in place of the user's (a reward counting up before the stored value
    /// changes).
    /// </summary>
    public partial class PlayerModel
    {
        public enum Status
        {
            Joined,
            Quitted,
        }

        public int seat;
        public UserData info;
        public Status status;
        public UserAndAliasNameView.Mode nameMode;
        public GameType gameType;
        /// <summary>Shows the join without its effect.</summary>
        public bool hideJoinedEffect;
        /// <summary>Balances shown instead of the user's own, e.g. before a balance's change is counted.</summary>
        public long? forceWuxing;
        public long? forceGem;
        public bool showPlayerName;

        public long Wuxing => forceWuxing ?? info?.UserInfo?.wuxing ?? 0;

        public long Gem => forceGem ?? info?.UserInfo?.gem ?? 0;

        /// <summary>The player's own seat.</summary>
        public PlayerModel(UserData info) : this(0, info, Status.Joined, UserAndAliasNameView.Mode.Default)
        {
        }

        public PlayerModel(int seat, UserData info, Status status, UserAndAliasNameView.Mode nameMode)
        {
            this.seat = seat;
            this.info = info;
            this.status = status;
            this.nameMode = nameMode;
        }
    }
}
