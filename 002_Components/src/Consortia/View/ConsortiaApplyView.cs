/*
 * Shows a consortium's details in an apply dialog and lets the player send a join request with a
 * message. Each UpdateModel call stores the model. It then either hides the object, or activates
 * it, clears the message input and fills every label from the model's TeamInfo. The leader label
 * first shows the raw leader name, and the string UserCtrler passes to its callback later
 * overwrites it. The handle for that lookup is kept in _updateAliasTask and disposed before the
 * next lookup starts. OnClickApply passes the team name and the typed message to the model's
 * clickApplyCall.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Components.User;
using Components;
using GameBase;
using Nornerio.Bamboo;

namespace Consortia.View
{
    public class ConsortiaApplyView : ModelingViewInTime<ConsortiaApplyView.Model>
    {
        #region Inspector Retrieve

        [SerializeField]
        private Text m_NameText;

        [SerializeField]
        private Text m_LevelText;

        [SerializeField]
        private Text m_LeaderText;

        [SerializeField]
        private Text m_AmountText;

        [SerializeField]
        private Text m_BlessingText;

        [SerializeField]
        private Text m_PrestigeText;

        [SerializeField]
        private Text m_CreateTimeText;

        [SerializeField]
        private Text m_NoticeText;

        [SerializeField]
        private InputField m_ContentInput;
        #endregion

        #region Data Model

        /// <summary>
        /// Input for one UpdateModel call: isShow picks showing or hiding, info supplies the
        /// displayed fields, and clickApplyCall receives the team name and the message when Apply
        /// is clicked.
        /// </summary>
        public class Model
        {
            public bool isShow;
            public Components.Team.TeamInfo info;
            public Action<string, string> clickApplyCall;
        }

        #endregion

        #region  Variables
        private Model m_Model;

        #endregion

        #region Unity Callback
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            m_Model = model;
            if (m_Model.isShow)
            {
                gameObject.SetActive(true);
                // The message input is emptied on each show, so text typed for one consortium is
                // not carried into a request to another.
                m_ContentInput.text = string.Empty;
                Show();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        #endregion

        #region Show
        private void Show()
        {
            m_NameText.text = m_Model.info.TeamName;
            m_LevelText.text = m_Model.info.Level.ToString();

            // Disposes the lookup handle left by an earlier Show before replacing it, so only one
            // handle is held at a time.
            if (_updateAliasTask != null)
            {
                _updateAliasTask.Dispose();
                _updateAliasTask = null;
            }

            m_LeaderText.text = m_Model.info.TeamLeader;

            _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(m_Model.info.TeamLeader, (nameStr) =>
            {
                m_LeaderText.text = nameStr;
            });

            m_AmountText.text = m_Model.info.MemberCount.ToString();
            m_BlessingText.text = m_Model.info.Money.ToString();
            m_PrestigeText.text = m_Model.info.Prestige.ToString();

            ShowCreateTime();

            m_NoticeText.text = m_Model.info.Decription;
        }

        private void ShowCreateTime()
        {
            // CreateDate is converted by TimeUtility.TimeSpanToDateTime and shown as
            // year/month/day only, without the time of day.
            m_CreateTimeText.text = TimeUtility.TimeSpanToDateTime(m_Model.info.CreateDate).ToString("yyyy/MM/dd");
        }
        #endregion

        #region OnClick
        public void OnClickApply()
        {
            GA.Report(GADesigns.HomeConsortia_ConfirmApply);

            // With no callback set, clicking Apply only sends the analytics report.
            if (m_Model.clickApplyCall != null)
            {
                m_Model.clickApplyCall(m_Model.info.TeamName, m_ContentInput.text);
            }
        }

        public void OnClickClose()
        {
            gameObject.SetActive(false);
        }
        #endregion

        System.IDisposable _updateAliasTask;
    }
}
