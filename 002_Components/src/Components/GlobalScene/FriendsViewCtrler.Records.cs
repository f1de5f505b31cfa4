using System;
using System.Collections.Generic;
using Components.UI.PlayerList;
using Nornerio.CoreData.User;

namespace Components.GlobalScene
{
    /// <summary>
    /// The friends views. Partial: here the friend list, shown to pick friends (onConfirm gets the picked ones),
    /// cleared of its picks, or hidden.
    /// </summary>
    public partial class FriendsViewCtrler
    {
        public class FriendListModel
        {
            public bool isShow;
            public bool clearSelection;
            public PlayerListLayoutType layoutType;
            public Action<List<UserPropInfo>> onConfirm;
        }

        public void ShowFriendList(Action<List<UserPropInfo>> onConfirm, PlayerListLayoutType layoutType = PlayerListLayoutType.normal) =>
            PushToViewNoBlocking(new FriendListModel { isShow = true, layoutType = layoutType, onConfirm = onConfirm });

        public void ClearSelection() =>
            PushToViewNoBlocking(new FriendListModel { isShow = true, clearSelection = true });

        public void HideFriendList(PlayerListLayoutType layoutType) =>
            PushToViewNoBlocking(new FriendListModel { layoutType = layoutType });
    }
}
