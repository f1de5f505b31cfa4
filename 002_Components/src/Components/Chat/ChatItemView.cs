using System;

using UnityEngine;
using UnityEngine.UI;

using Cheers;

using GameBase;


using Components.User;

namespace Components.Chat
{
    public class ChatItemView : MonoBehaviour
    {
        [SerializeField, Cheers.LabelText("姓名"), PathFindBy(PathFindMethod.Manual)]
        private Text m_txtName;

        [SerializeField, Cheers.LabelText("时间")]
        private Text m_txtTime;

        [SerializeField, Cheers.LabelText("内容根节点")]
        private Transform m_contentRoot;

        [SerializeField, LabelText("更新内容的时候更新时间戳")]
        bool updateHeaderTimeWhenContentChanged = false;

        [SerializeField, LabelText("自己的特殊底板"), OnOff("selfSpecialBg")]
        bool selfSpecialBg = true;

        [SerializeField, LabelText("Bg"), PathFindBy(PathFindMethod.Manual), ThatIf("selfSpecialBg")]
        Image m_imgBg = null;

        [SerializeField, LabelText("自己的Bg"), ThatIf("selfSpecialBg")]
        Sprite m_selfBg = null;

        [SerializeField, LabelText("其他人的Bg"), ThatIf("selfSpecialBg")]
        Sprite m_otherBg = null;

        public DateTime UpdateTime { get; private set; }

        IDisposable _updateAliasTask;

        /// <summary>
        /// Cancels any pending alias lookup first, so a late callback for a previous user cannot
        /// overwrite this name. The raw user name shows until the alias arrives.
        /// </summary>
        public void Set(string user, GameObject content, bool isSelf)
        {
            _updateAliasTask?.Dispose();
            m_txtName.text = user;
            _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(user, nameStr =>
            {
                m_txtName.text = nameStr;
            });
            UpdateHeaderTime();
            AddContent(content);
            if (selfSpecialBg)
            {
                m_imgBg.sprite = isSelf ? m_selfBg : m_otherBg;
            }
        }

        /// <summary>
        /// Reparents a content object into this bubble and stamps UpdateTime. ChatList uses
        /// UpdateTime to decide whether later messages still merge into this bubble.
        /// </summary>
        public void AddContent(GameObject content)
        {
            content.transform.SetParent(m_contentRoot);
            content.transform.localScale = Vector3.one;
            content.transform.localPosition = Vector3.zero;
            UpdateTime = DateTime.Now;
            if (updateHeaderTimeWhenContentChanged)
            {
                UpdateHeaderTime();
            }
        }


        private void UpdateHeaderTime()
        {
            m_txtTime.text = DateTime.Now.ToString("HH:mm");
        }

        /// <summary>
        /// Reads the displayed text, which may already have been replaced by an alias. Grouping
        /// compares against this value.
        /// </summary>
        public string UserName { get { return m_txtName.text; } }
    }
}
