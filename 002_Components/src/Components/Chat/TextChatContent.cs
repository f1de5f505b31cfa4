using UnityEngine;
using UnityEngine.UI;
using Cheers;
using GameBase;

namespace Components.Chat
{
    public class TextChatContent : ChatContentBase
    {
        [SerializeField, Cheers.LabelText("文本"), Cheers.PathFindBy(Cheers.PathFindMethod.Manual), Components.Attributes.AllowNone]
        private Text textContent;

        /// <summary>
        /// Unlike other content types, base.Refresh is not called here.
        /// </summary>
        protected override void Refresh()
        {
            textContent.text = formatedText;
        }
    }
}
