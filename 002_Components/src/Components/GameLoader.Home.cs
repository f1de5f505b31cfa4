using System;
using Components.Prop;
using Components.User;

namespace Components
{
    public partial class GameLoader
    {
        /// <summary>
        /// Tells the player what the field asks (message) and offers the store to add wuxing; a no calls onIgnore.
        /// </summary>
        public void ShowRechargeGuide(object server, Action onIgnore, string message)
        {
            ConfirmationBox.ShowMessage(message + "，去充值？", (yes, _) =>
            {
                if (yes)
                    App.GlobalSceneCtrler.userCtrler.ClickOpenStoreAndLoadingView(LoadingViewType.StoreEntryToAddWuxing, PropertyRewardType.Wuxing);
                else
                    onIgnore?.Invoke();
            });
        }
    }
}
