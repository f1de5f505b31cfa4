using UnityEngine;
using UnityEngine.UI;

namespace Components.Chat
{
    public class GameRecordChatContent : ChatContentBase
    {
        [SerializeField] Text textMain;
        [SerializeField] Image imgGameLogo;

        /// <summary>
        /// The id is read but not yet displayed.
        /// </summary>
        protected override void Refresh()
        {
            base.Refresh();
            var id = GetProp("id");
        }

        public void onClick()
        {
            onClickCallback();
        }
    }
}
