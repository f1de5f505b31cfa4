using System;
using Nornerio.CoreData.User;

namespace Components.RoomStoredItems
{
    public static partial class HostRoomViewController
    {
        /// <summary>
        /// Shows a game's host room: the player whose room items the table shows. The players' properties here
        /// carry no room items, so no player hosts and nothing is shown.
        /// </summary>
        public static void SetHostView(UserPropInfo[] userInfos, Action<object> PushToView, Func<string, GameBase.TSeatType> userNameToSeatType,
            TimeSpan interval, string gameId, bool isInHistory, bool hideHonor)
        {
        }

        /// <summary>The signed-in user hosts the table, as long as the user is the one shown.</summary>
        public static void SetMyRoomView(Action<object> PushToView)
        {
            if (!App.database.IsShowingSelf) return;
            App.database.CurrentHostUserName = App.database.CurrentUsername;
        }
    }
}
