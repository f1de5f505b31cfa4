/*
 * Collects the name and notice for a new consortium and hands them to the model's createCall, but
 * only once the player has ticked the agreement and both checks pass. UpdateModel has two show
 * modes. A normal show stores the model, clears both inputs and shows the cost. A recover show
 * only reactivates the object and restores the agreement tick, and leaves the inputs and the
 * stored model unchanged. The tick state lives in m_Agree: OnClickAgree flips it, and
 * ShowAgreeImage renders it by setting the tick image's alpha to 1 or 0. OnClickConfirm stops at
 * the first failed check, and a failed check shows a message box.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Components;
using GameBase;
using Components.Browser;

namespace Consortia.View
{
    public class ConsortiaCreateView : ModelingViewInTime<ConsortiaCreateView.Model>
    {
        #region Inspector Retrieve
        [SerializeField]
        private InputField m_NameInput;

        [SerializeField]
        private InputField m_NoticeInput;

        [SerializeField]
        private Image m_AgreeImage;

        [SerializeField]
        private Text m_CostText;
        #endregion

        #region Data Model
        public class Model
        {
            public bool isRecoverShow;
            public bool isNormalShow;
            public bool isAgree;
            public int needWuXing;
            public Action<string, string> createCall;
        }
        #endregion

        #region Variables
        private Model m_Model;
        private bool m_Agree;
        #endregion

        #region Unity Callback
        /// <summary>
        /// Input is normalised when editing ends: the name is trimmed and lowercased, the notice is
        /// only trimmed.
        /// </summary>
        private void Start()
        {
            m_NameInput.onEndEdit.AddListener(delegate(string str)
            {
                m_NameInput.text = str.Trim().ToLower();
            });

            m_NoticeInput.onEndEdit.AddListener(delegate(string str)
            {
                m_NoticeInput.text = str.Trim();
            });
        }

        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            // isRecoverShow is checked first, so it wins when both flags are set; with neither
            // flag set the view is hidden.
            if (model.isRecoverShow)
            {
                gameObject.SetActive(true);
                m_Agree = model.isAgree;
                ShowAgreeImage(m_Agree);
                return;
            }
            if (model.isNormalShow)
            {
                m_Model = model;
                gameObject.SetActive(true);
                m_Agree = m_Model.isAgree;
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
            m_NameInput.text = string.Empty;
            m_NoticeInput.text = string.Empty;
            // The notice is capped at 40 characters by the input field itself; the name has no cap
            // here and is limited only by the weight check in CheckTeamNameInvalid.
            m_NoticeInput.characterLimit = 40;

            ShowAgreeImage(m_Agree);
            m_CostText.text = String.Format("需要{0}", m_Model.needWuXing);
        }

        private void ShowAgreeImage(bool isAgree)
        {
            var color = m_AgreeImage.color;
            // Only alpha changes; the image's RGB stays as set in the inspector.
            var deltaAlpha = isAgree ? 1 : 0;
            m_AgreeImage.color = new Color(color.r, color.g, color.b, deltaAlpha);
        }
        #endregion

        #region OnClick
        public void OnClickAgree()
        {
            m_Agree = !m_Agree;
            ShowAgreeImage(m_Agree);
        }

        public void OnClickAgreement()
        {
            BrowserHelper.OpenURL(ConsortiaConst.AGREEMENT_URL, "", "返回游戏", null);
        }

        public void OnClickClose()
        {
            GA.Report(GADesigns.HomeConsortia_CloseCreate);

            gameObject.SetActive(false);
        }

        public void OnClickConfirm()
        {
            // Without the agreement ticked the click does nothing, not even the analytics report.
            if (!m_Agree)
            {
                return;
            }

            GA.Report(GADesigns.HomeConsortia_ConfirmCreate);

            // Lowercased here as well, so the name passed on is lowercase even if no end-edit
            // event ran.
            var teamName = m_NameInput.text.ToLower();
            var notice = m_NoticeInput.text;

            if (CheckEmpty(teamName, notice))
            {
                return;
            }

            if (CheckTeamNameInvalid(teamName))
            {
                return;
            }

            if (m_Model.createCall != null)
            {
                m_Model.createCall(teamName, notice);
            }
        }

        private bool CheckEmpty(string teamName, string notice)
        {
            if (string.IsNullOrEmpty(teamName) || string.IsNullOrEmpty(notice))
            {
                ConfirmationBox.ShowMessage("公会名及公告内容不能为空", null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Weighs the name: each character matching [A-Za-z0-9] counts 1, every other character
        /// counts 2, and a total above 12 is rejected. For example, 4 letters plus 4 Chinese
        /// characters weigh 4 + 8 = 12 and pass, while 1 letter plus 6 Chinese characters weigh 1 +
        /// 12 = 13 and fail.
        /// </summary>
        private bool CheckTeamNameInvalid(string teamName)
        {
            var reg = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
            var smallCharCount = 0;
            teamName.ForEach((c) =>
            {
                if (reg.IsMatch(c.ToString()))
                {
                    ++smallCharCount;
                }
            });
            var normalCharCount = teamName.Length - smallCharCount;
            var isInvalid = (smallCharCount + normalCharCount * 2) > 12;
            if (isInvalid)
            {
                ConfirmationBox.ShowMessage("公会名须少于6个汉字或12个英文字母、数字", null);
            }

            return isInvalid;
        }
        #endregion
    }
}
