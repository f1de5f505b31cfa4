/*
 * Opens a message-contents hyperlink by handing its sender and text content to the letter
 * controller's ReceiveLetter, then returns the same hyperlink.
 */
using Components.GlobalScene;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class MessageContentsHyperlinkOpener : AHyperlinkOpener<MessageContentsHyperlink>
    {
        private PropLetterCtrler _letterCtrler;
        public MessageContentsHyperlinkOpener(PropLetterCtrler letterCtrler)
        {
            _letterCtrler = letterCtrler;
        }

        public override async Task<MessageContentsHyperlink> OpenAsync(MessageContentsHyperlink hyperlink)
        {
            _letterCtrler.ReceiveLetter(hyperlink.senderUser, hyperlink.textContent);
            // Nothing real is awaited here; the letter is delivered synchronously before the task
            // completes.
            await Task.CompletedTask;
            return hyperlink;
        }
    }
}
