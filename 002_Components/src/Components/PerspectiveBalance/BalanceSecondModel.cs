using System;
using System.Collections.Generic;
using Common.GameModel;
using GameBase;

namespace Components.PerspectiveBalance
{
    /// <summary>
    /// The balance panel of a game: each player's result, the tax, and the panel's buttons: the next game
    /// (nextGameModel), continue, and return (shown with showReturnBtn). onShow runs as it shows.
    /// </summary>
    public class BalanceSecondModel
    {
        public bool isShow;
        public SeatModel seatModel;
        public List<PlayerBalanceSecondModel> playerBalanceSecondModels = new List<PlayerBalanceSecondModel>();
        public long tax;
        public Action onContinueGame;
        public NextGameModel nextGameModel;
        public bool showReturnBtn;
        public Action onReturn;
        public Action onShow;
    }
}
