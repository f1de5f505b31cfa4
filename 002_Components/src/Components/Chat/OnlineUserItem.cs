using System;
using UnityEngine;
using UnityEngine.UI;

namespace Components.Chat
{
    public class OnlineUserItem : MonoBehaviour
    {
        [SerializeField] Text textUserName;
        [SerializeField] Text textServerName;
        [SerializeField] Text textRoomName;

        public Action<string> onClick;

        /// <summary>
        /// Passes the displayed name, so an unset onClick throws.
        /// </summary>
        public void OnClick()
        {
            onClick(textUserName.text);
        }

        public void Set(OnlineUserInfo user)
        {
            textUserName.text = user.Name;
            textServerName.text = user.ServerName;
            textRoomName.text = user.RoomName;
        }
    }
}
