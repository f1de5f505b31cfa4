/*
 * Drives the consortia panel from a Model pushed through UpdateModel: a shown model activates the
 * panel and is routed by showModule either to the main page or to one of four child views, while a
 * hidden one deactivates it. Only a Main update stores the model in m_Model, so the main page's
 * texts and every click handler work from the model of the last Main update, and clicks need such
 * an update to have happened first. Child-view updates leave m_Model untouched. The click handlers
 * forward to the callbacks held in that stored model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using Components;
using Components.Browser;
using Components.User;
using Components.UI;
using Components.Team;
using Home3D;

namespace Consortia.View {
	public class ConsortiaView : ModelingViewInTime<ConsortiaView.Model> {

		public class Model {
            public bool isShow;
            public bool isFirstShow;//公会成功创建
			public Module showModule;
            public Team teamInfo;//公会信息
			public bool isLeader;
			public int applyAmount;//需要审核的人数
			public Action onOpenReviewApply;
			public Action<string> onOpenMemberList;
			public Action onOpenLog;
			public Action<bool> onOpenModifyNotice;
            public ReviewApplyWindow.Model reviewApplyModel;
            public ConsortiaLogView.Model logModel;
            public ConsortiaMembersView.Model membersModel;
            public ModifyNoticeView.Model modifyNoticeModel;
			public Action quitCall;
			public Action<bool> initChatView;
		}

		[SerializeField] string m_DefaultInNotice = "本公会刚刚创立，欢迎各位大神加入！";

		[SerializeField] HorizontalMarquee m_InNoticeMarquee;
		[SerializeField] Text m_LevelText;
		[SerializeField] Text m_ConsortiaNameText;
		[SerializeField] Text m_LeaderNameText;
		[SerializeField] Text m_AmountText;
		[SerializeField] Text m_BlessingText;
		[SerializeField] Text m_PrestigeText;
		[SerializeField] Text m_OutNoticeText;
		[SerializeField] Text m_ApplyAmountText;
		[SerializeField] GameObject m_InNoticeModifyObj;
		[SerializeField] GameObject m_OutNoticeModifyObj;
		[SerializeField] GameObject m_ReviewObj;
		[SerializeField] GameObject m_QuitObj;
		[SerializeField] ModelingViewRegHelper m_ChatViewPrefab;
		[SerializeField] Transform m_ChatViewRoot;
		[SerializeField] GameObject m_CreateSuccessEffect;
		[SerializeField] Text m_CreateSuccTextConsortiaName;
		[SerializeField] ReviewApplyWindow m_ReviewApplyWindow;
		[SerializeField] ConsortiaMembersView m_ConsortiaMembersView;
		[SerializeField] ConsortiaLogView m_ConsortiaLogView;
		[SerializeField] ModifyNoticeView m_ModifyNoticeView;

		Model m_Model;
		bool m_ChatViewInited = false;//避免隐藏公会界面时，聊天界面死连接

		/// <summary>
		/// Every shown update, for any module, raises OnShow and, when isFirstShow is set, plays
		/// the creation effect, which reads model.teamInfo, so teamInfo must be filled in that case
		/// even when showModule is not Main.
		/// </summary>
		protected override void UpdateModel(Model model, ref float timeTaken) {
			if (model.isShow) {
                gameObject.SetActive(true);
				Show(model);
                if (model.isFirstShow) {
                    PlayCreateSuccessAnim(model.teamInfo.TeamInfo.TeamName);
                }
				OnShow.Invoke();
			} else {
				Hide();
			}
		}

		void Show(Model model) {
			// A showModule that matches no case does nothing here beyond the activation and OnShow
			// done by the caller.
			switch (model.showModule) {
				case Module.Main:
					m_Model = model;
					Show();
				break;
				case Module.ReviewApply:
					ShowReviewApplyWindow(model.reviewApplyModel);
				break;
				case Module.Log:
					ShowLogView(model.logModel);
				break;
				case Module.Members:
					ShowMembersView(model.membersModel);
				break;
				case Module.ModifyNotice:
					ShowModifyNoticeView(model.modifyNoticeModel);
				break;
			}
		}

		/// <summary>
		/// Reads everything from m_Model, so it runs only after Show(model) has stored a Main
		/// model.
		/// </summary>
		void Show() {
			m_LevelText.text = m_Model.teamInfo.TeamInfo.Level.ToString();
			m_ConsortiaNameText.text = m_Model.teamInfo.TeamInfo.TeamName;
            // The previous alias lookup is disposed before a new one starts, so the field holds at
            // most one; the leader text shows the raw name until the callback replaces it with
            // nameStr.
            _updateAliasTask?.Dispose();
			m_LeaderNameText.text = m_Model.teamInfo.TeamInfo.TeamLeader;
            _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(m_Model.teamInfo.TeamInfo.TeamLeader, nameStr => {
                m_LeaderNameText.text = nameStr;
            });
			m_AmountText.text = m_Model.teamInfo.TeamInfo.MemberCount.ToString();
			m_BlessingText.text = m_Model.teamInfo.TeamInfo.Money.ToString();
			m_PrestigeText.text = m_Model.teamInfo.TeamInfo.Prestige.ToString();
			ShowInNotice();
			m_OutNoticeText.text = m_Model.teamInfo.TeamInfo.Decription;
			ShowApplyAmount();
			// Leaders get both notice edit buttons and the review button; everyone else gets only
			// the quit button.
			m_InNoticeModifyObj.SetActive(m_Model.isLeader);
			m_OutNoticeModifyObj.SetActive(m_Model.isLeader);
			m_ReviewObj.SetActive(m_Model.isLeader);
			m_QuitObj.SetActive(!m_Model.isLeader);
			//聊天模块
			if (!m_ChatViewInited) {
				if (m_ChatViewPrefab != null) {
					var go = Instantiate(m_ChatViewPrefab);
					go.gameObject.SetActive(true);
					// SetParent keeps the world position, so scale and local position are reset
					// afterwards to the prefab's scale and the root's origin.
					go.transform.SetParent(m_ChatViewRoot, true);
					go.transform.localScale = m_ChatViewPrefab.transform.localScale;
					go.transform.localPosition = Vector3.zero;
					go.Register();
				}
				// Even without a prefab, the first call passes true and marks chat as set up.
				m_Model.initChatView(true);
				m_ChatViewInited = true;
			} else {
				m_Model.initChatView(false);
			}
		}

		/// <summary>
		/// The text's parent acts as a badge: applyAmount 3 shows it with "3", while 0 or less
		/// hides it.
		/// </summary>
		void ShowApplyAmount() {
			if (m_Model.applyAmount > 0) {
				m_ApplyAmountText.transform.parent.gameObject.SetActive(true);
				m_ApplyAmountText.text = m_Model.applyAmount.ToString();
			} else {
				m_ApplyAmountText.transform.parent.gameObject.SetActive(false);
			}
		}

        public void ShowInNotice() {
            var notice = m_Model.teamInfo.TeamInfo.Board;
            // A null or empty Board falls back to m_DefaultInNotice.
            var noticeShow = string.IsNullOrEmpty(notice) ? m_DefaultInNotice : notice;
            m_InNoticeMarquee.FeedMessage(noticeShow, false);
        }

		private System.IDisposable _updateAliasTask;

		void PlayCreateSuccessAnim(string consortiaName) {
			// Without the effect object, neither the name nor the sound is played.
			if (m_CreateSuccessEffect != null) {
				m_CreateSuccessEffect.SetActive(true);
				if (m_CreateSuccTextConsortiaName != null) {
					m_CreateSuccTextConsortiaName.text = consortiaName;
				}
				Home3DAudioMgr.FindInstance.playCreateConsortiaSuccess();
			}
		}

        #region Review

        public void OnClickReview() {
			GA.Report(GADesigns.HomeConsortia_ReviewApply);
			if (m_Model.onOpenReviewApply != null) {
				m_Model.onOpenReviewApply();
			}
		}

        void ShowReviewApplyWindow(ReviewApplyWindow.Model model) {
            m_ReviewApplyWindow.UpdateModel(model);
        }

        #endregion

        #region ConsortiaLogView

        public void OnClickLog() {
			GA.Report(GADesigns.HomeConsortia_OpenLog);
			if (m_Model.onOpenLog != null) {
				m_Model.onOpenLog();
			}
		}

        public void ShowLogView(ConsortiaLogView.Model logModel) {
            m_ConsortiaLogView.UpdateModel(logModel);
        }

        #endregion

        #region ConsortiaMembersView

        /// <summary>
        /// Hands the leader's raw name from the stored team info to onOpenMemberList.
        /// </summary>
        public void OnClickMembers() {
			GA.Report(GADesigns.HomeConsortia_MembersList);
			if (m_Model.onOpenMemberList != null) {
				m_Model.onOpenMemberList(m_Model.teamInfo.TeamInfo.TeamLeader);
			}
		}

        void ShowMembersView(ConsortiaMembersView.Model model) {
            m_ConsortiaMembersView.UpdateModel(model);
        }

        #endregion

        #region Quit

        public void OnClickQuit() {
			GA.Report(GADesigns.HomeConsortia_Quit);
			// quitCall runs only when the box is confirmed, and m_Model is read when the answer
			// arrives, not when the box opened.
			ConfirmationBox.ShowMessage("确定退出公会？", (isConfirm, obj) => {
				if (isConfirm) {
					GA.Report(GADesigns.HomeConsortia_ConfirmQuit);
					if (m_Model.quitCall != null) {
						m_Model.quitCall();
					}
				}
			}, null, ButtonLayoutType.OKButtonOnRight);
		}

        #endregion

        #region ModifyNotice

        /// <summary>
        /// Both notice buttons share onOpenModifyNotice and differ only in the flag: true for the
        /// in-notice shown in the marquee, false for the out-notice text.
        /// </summary>
        public void OnClickModifyInNotice() {
			GA.Report(GADesigns.HomeConsortia_ModifyInNotice);
            if (m_Model.onOpenModifyNotice != null) {
                m_Model.onOpenModifyNotice(true);
            }
        }

        public void OnClickModifyOutNotice() {
			GA.Report(GADesigns.HomeConsortia_ModifyOutNotice);
            if (m_Model.onOpenModifyNotice != null) {
                m_Model.onOpenModifyNotice(false);
            }
        }

        void ShowModifyNoticeView(ModifyNoticeView.Model model) {
            m_ModifyNoticeView.UpdateModel(model);
        }

        #endregion

        public void OnClickHelp() {
			GA.Report(GADesigns.HomeConsortia_Help);
			BrowserHelper.OpenURL(ConsortiaConst.HELP_URL, "", "返回游戏", null);
		}

		/// <summary>
		/// Hide leaves m_Model and the chat flag as they are, so a later Main update refills the
		/// page without recreating chat.
		/// </summary>
		public void OnClickReturn() {
			Hide();
		}

        /// <summary>
        /// Raised after every shown update, whichever module it targets.
        /// </summary>
        [SerializeField] UnityEvent OnShow;

        [SerializeField] UnityEvent OnHide;

        void Hide() {
            gameObject.SetActive(false);
            OnHide.Invoke();
        }
	}
}
