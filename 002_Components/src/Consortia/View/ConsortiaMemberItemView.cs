/*
 * One row of the consortium member list. Refresh copies a Model into the row: it picks an
 * alternating background from orderIndex and shows the leader mark. It shows the selection box
 * only when the viewer leads and the row is not the leader's, and fills in name, prestige, money
 * and days since joining. OnClickSelect toggles the row's selection, writes it back into the
 * Model, and reports the member name and the new state to clickSelectCall. ModelComparer orders
 * rows leader first, then the local user, then by prestige from high to low.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Nornerio.Bamboo;
using Components.User;
using Components.Team;
using GameBase;

namespace Consortia.View
{
    public class ConsortiaMemberItemView : MonoBehaviour
    {
        #region Inspector Retrieve
        [SerializeField]
        private Image m_Bg;
        [SerializeField]
        private Color[] m_BgColor;

        [SerializeField]
        private Image m_SelectImage;

        [SerializeField]
        private GameObject m_SelectObj;

        [SerializeField]
        private GameObject m_LeaderObj;

        [SerializeField]
        private Text m_NameText;

        [SerializeField]
        private Text m_ContributionText;

        [SerializeField]
        private Text m_WuXingText;

        [SerializeField]
        private Text m_JoinTimeText;
        #endregion

        #region Data Model
        public class Model
        {
            public int orderIndex;
            public bool isSelfLeader;
            public bool isLeaderItem;
            public bool isSelect;
            public TeamMember info;
            public Action<string, bool> clickSelectCall;
        }
        #endregion

        #region Variables
        private Model m_Model;
        private bool m_IsSelect;

        private const double TICKS_TO_MS = 10000.0; // (base 100 nanoseconds)
        private const int MS_TO_DAY = 86400000;
        #endregion

        #region Refresh
        public void Refresh(Model model)
        {
            m_Model = model;
            m_IsSelect = m_Model.isSelect;

            // Even orderIndex values take m_BgColor[0] and odd ones m_BgColor[1], so the array
            // needs at least two entries.
            m_Bg.color = m_BgColor[m_Model.orderIndex % 2 == 0 ? 0 : 1];

            m_LeaderObj.SetActive(model.isLeaderItem);
            
            ShowSelectImage(model.isSelfLeader, model.isLeaderItem, m_Model.isSelect);

            // The previous name lookup's handle is disposed before a new one starts; the raw
            // member name is shown until the callback replaces it.
            if (_updateAliasTask != null)
            {
                _updateAliasTask.Dispose();
                _updateAliasTask = null;
            }

            m_NameText.text = m_Model.info.MemberName;

            _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(m_Model.info.MemberName, (nameStr) =>
            {
                m_NameText.text = nameStr;
            });

            m_ContributionText.text = m_Model.info.Prestige.ToString();
            m_WuXingText.text = m_Model.info.Money.ToString();

            ShowJoinTime(m_Model.info.JoinTime);
        }

        /// <summary>
        /// The box is hidden for non-leader viewers and on the leader's own row, so a leader cannot
        /// select themself; otherwise it is shown and its alpha marks the state.
        /// </summary>
        private void ShowSelectImage(bool isSelfLeader, bool isLeaderItem, bool isSelect)
        {
            if (!isSelfLeader)
            {
                m_SelectObj.SetActive(false);
                return;
            }
            if (isLeaderItem)
            {
                m_SelectObj.SetActive(false);
                return;
            }

            m_SelectObj.SetActive(true);
            var color = m_SelectImage.color;
            var deltaAlpha = isSelect ? 1 : 0;
            m_SelectImage.color = new Color(color.r, color.g, color.b, deltaAlpha);
        }

        /// <summary>
        /// Days since joining, rounded up: the time since joinTime is divided by 86400000, the
        /// number of milliseconds in a day. For example, 90000000 ms is about 1.04 days and shows
        /// as 2, while a difference of 0 shows 0.
        /// </summary>
        private void ShowJoinTime(long joinTime)
        {
            var ffTime = EpochTime.ToEpochTime(DateTime.UtcNow) - joinTime;
            var dayVal = Mathf.CeilToInt(ffTime / (float)MS_TO_DAY);
            m_JoinTimeText.text = String.Format("{0}天", dayVal);
        }
        #endregion

        #region OnClick
        public void OnClickSelect()
        {
            m_IsSelect = !m_IsSelect;

            // Stored in the model as well as in m_IsSelect, so the value survives the next Refresh
            // with this model.
            m_Model.isSelect = m_IsSelect;
            ShowSelectImage(m_Model.isSelfLeader, m_Model.isLeaderItem, m_Model.isSelect);

            if (m_Model.clickSelectCall != null)
            {
                m_Model.clickSelectCall(m_Model.info.MemberName, m_Model.isSelect);
            }
        }
        #endregion

        #region Others
        public class ModelComparer : IComparer<Model>
        {
            /// <summary>
            /// The leader outranks everyone, then the row whose name matches TeamComm.SelfUserName
            /// ignoring case, then higher Prestige; rows equal on all three compare as 0.
            /// </summary>
            public int Compare(Model x, Model y)
            {
                // 将会长排在最上面
                var compareLeader = x.isLeaderItem != y.isLeaderItem;
                if (compareLeader)
                {
                    return (x.isLeaderItem ? -1 : 1);
                }

                // 自己排在最上面(比较的时候除了会长)
                var isXSelf = IsSelf(x.info.MemberName);
                var isYSelf = IsSelf(y.info.MemberName);
                var compareSelf = isXSelf != isYSelf;
                if (compareSelf)
                {
                    return (isXSelf ? -1 : 1);
                }

                // 根据贡献度排序(从大到小)
                return y.info.Prestige.CompareTo(x.info.Prestige);
            }

            public bool IsSelf(string memberName)
            {
                return SysImport.strIsEqualIgnoreCase(TeamComm.SelfUserName, memberName);
            }
        }
        #endregion

        System.IDisposable _updateAliasTask;
    }
}
