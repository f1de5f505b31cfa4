using System;
using Components.UniShare;

namespace Components.Share
{
    /// <summary>
    /// The share panel: the platforms to pick (onSelect), the in-game friends button, or a link to show as a code
    /// (toEncodingCode); close closes it.
    /// </summary>
    public class ShareSelectViewModel
    {
        public Action<SocialPlatform> onSelect;
        public Action onClose;
        public bool isShowGameinFriendBtn;
        public Action onShareToGameinFriend;
        public bool isShowMask;
        public bool close;
        public string toEncodingCode;
    }
}
