using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Cheers;
using GameBase;

namespace Components.Chat
{
    public struct OnlineUserInfo
    {
        public string Name;
        public string ServerName;
        public string RoomName;
        public OnlineUserInfo(string name, string serverName = null, string roomName = null)
        {
            Name = name;
            ServerName = serverName;
            RoomName = roomName;
        }
    }

    public class OnlineUserList : MonoBehaviour
    {
        [SerializeField] OnlineUserItem ItemPrefab;
        [SerializeField, PathFindBy(PathFindMethod.ByName, "UserListScrollView/Viewport/UserListRoot")]
        Transform UserListRoot;

        public Action<string> onClick;

        /// <summary>
        /// Rebuilds the list from scratch and resets the scroll position to the top.
        /// </summary>
        public void Reset(IEnumerable<OnlineUserInfo> users)
        {
            UserListRoot.DestroyChildren();
            UserListRoot.localPosition = Vector3.zero;
            foreach (var user in users)
            {
                BuildItem(user);
            }
        }

        private void BuildItem(OnlineUserInfo data)
        {
            var go = Instantiate(ItemPrefab);
            // Assigned before Set so the item shares the list's current callback.
            go.onClick = onClick;
            go.Set(data);
            go.gameObject.SetActive(true);
            go.transform.SetParent(UserListRoot, false);
            go.transform.localScale = Vector3.one;
        }
    }
}
