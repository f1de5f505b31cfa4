using GameBase;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Components.Chat
{
    public class NumTipPoint : ModelingViewInTime<ChatListModel>
    {
        [SerializeField] Text txtNum;
        [SerializeField] int maxNum = 99;
        [SerializeField] TChatType[] showChannels = { TChatType.ctConsortia };

        const string moreStr = "+";
        int m_curNum;
        bool canShow = true;
        /// <summary>
        /// Counts only messages in showChannels. While disabled, incoming counts are dropped rather
        /// than deferred.
        /// </summary>
        protected override void UpdateModel(ChatListModel model, ref float timeTaken)
        {
            if (model.Reset)
            {
                SetNum(0);
                return;
            }
            if (canShow)
            {
                Add(model.MessageList.Count(m => showChannels.Contains(m.Type)));
            }
        }

        private void Awake()
        {
            SetNum(0);
        }

        public void SetEnable(bool canShowTips)
        {
            canShow = canShowTips;
            if (!canShowTips)
            {
                SetNum(0);
            }
        }

        /// <summary>
        /// Zero or a negative count hides the badge. Values above maxNum show as "99+" with the
        /// default of 99.
        /// </summary>
        public void SetNum(int num)
        {
            m_curNum = num;
            if (num <= 0)
            {
                Hide();
                return;
            }
            string newValue = num > maxNum ? maxNum + moreStr : num.ToString();
            txtNum.text = newValue;
            Show();
        }

        public void Add(int count)
        {
            SetNum(m_curNum + count);
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }

        void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
