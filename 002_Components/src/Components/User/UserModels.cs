using System;
using Common.GameModel;

namespace Components.User
{
    /// <summary>The button that exchanges the user's coins for wuxing.</summary>
    public class CoinToMoneyModel
    {
        public Action onClick;
    }

    /// <summary>The button that opens the store to add wuxing.</summary>
    public class RechargeWuxingModel
    {
        public Action onClick;
    }

    /// <summary>The button that opens the store to add gems.</summary>
    public class RechargeGemModel
    {
        public Action onClick;
    }

    /// <summary>Plays the animation of the user's money changing.</summary>
    public class MoneyChangeAnimModel
    {
        public MoneyChangeModel.Change[] changes;
    }

    /// <summary>Where a loading view was asked for from.</summary>
    public enum LoadingViewType
    {
        StoreEntryToAddWuxing,
        StoreEntryToAddGem,
        StoreEntryInGameWuxing,
        StoreEntryInGameGem,
    }

    /// <summary>Shows the loading view of an entry, or hides it (and tells that the loading failed).</summary>
    public class LoadingViewModel
    {
        public readonly LoadingViewType type;
        public readonly bool isShow;
        public readonly bool isFail;

        public LoadingViewModel(LoadingViewType type, bool isShow = false, bool isFail = false)
        {
            this.type = type;
            this.isShow = isShow;
            this.isFail = isFail;
        }
    }
}
