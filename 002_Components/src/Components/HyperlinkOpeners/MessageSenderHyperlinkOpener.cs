/*
 * Opens the friends chat entry view at the generic location whenever a message-sender hyperlink is
 * opened; no field of the hyperlink is read.
 */
using Components.GlobalScene;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class MessageSenderHyperlinkOpener : AHyperlinkOpener<MessageSenderHyperlink>
    {
        private FriendsViewCtrler _friendsViewCtrler;
        public MessageSenderHyperlinkOpener(FriendsViewCtrler friendsViewCtrler)
        {
            _friendsViewCtrler = friendsViewCtrler;
        }

        public override async Task<MessageSenderHyperlink> OpenAsync(MessageSenderHyperlink hyperlink)
        {
            _friendsViewCtrler.ShowChatEntryView(false, FriendChatEntryView.Location.Generic);
            // Awaiting the completed task adds no delay; the view has already been asked to show
            // before the method returns.
            await Task.CompletedTask;
            return hyperlink;
        }
    }
}
