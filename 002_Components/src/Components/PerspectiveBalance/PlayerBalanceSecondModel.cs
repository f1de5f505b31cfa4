using System.Collections.Generic;
using System.Linq;
using Common.GameModel;
using Components.PlayerInfo;
using GameBase;

namespace Components.PerspectiveBalance
{
    /// <summary>A player's row of the balance: the seat, won or not, the items of the result and the flags.</summary>
    public class PlayerBalanceSecondModel
    {
        public TSeatType seat;
        public bool isWon;
        public PlayerModel playerModelBeforeBalance;
        public PlayerInfoChangesModel playerInfoChangesModel;
        public bool isHideMoneyAndExp;
        public readonly List<BalanceItem> balanceItems = new List<BalanceItem>();
        public readonly List<PlayerFlagData> playerFlagDatas = new List<PlayerFlagData>();

        /// <summary>A big win: the player has the big-win flag.</summary>
        public bool isBigWin => playerFlagDatas.Any(f => f.flag == PlayerFlag.BigWin);
    }

    /// <summary>An item of a player's result, e.g. the score.</summary>
    public class BalanceItem
    {
        public readonly string name;
        public readonly long value;

        public BalanceItem(string name, long value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public enum PlayerFlag
    {
        BigWin,
    }

    public class PlayerFlagData
    {
        public readonly PlayerFlag flag;

        public PlayerFlagData(PlayerFlag flag) { this.flag = flag; }
    }
}
