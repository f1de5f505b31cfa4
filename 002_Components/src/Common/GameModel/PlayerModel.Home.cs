using Components.UI.PlayerInfo;

namespace Common.GameModel
{
    /// <summary>
    /// The player's status and game, how the name shows, and the balances to show in place of the user's (a reward
    /// counting up before the stored value changes).
    /// </summary>
    public partial class PlayerModel
    {
        public enum Status
        {
            Joined,
            Quitted,
        }

        public Status status;
        public long? forceGem;
        public long? forceWuxing;
        public GameType gameType;
        public UserAndAliasNameView.Mode nameMode;
        public bool showPlayerName;

        public long Wuxing => forceWuxing ?? userData?.UserInfo?.wuxing ?? 0;

        public long Gem => forceGem ?? userData?.UserInfo?.gem ?? 0;
    }
}
