/*
 * Edit dialog for one of two notices, picked by isIn. UpdateModel shows or hides it, then sets the
 * title, tips and character limit and prefills the last text this instance submitted for that
 * kind. Confirm rejects empty input, otherwise passes (isIn, content) to modifyCall and remembers
 * the content; the dialog stays open until Cancel or a hiding model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using Components;
using Components.Browser;
using Components.Team;


namespace Consortia.View {
	public class ModifyNoticeView : MonoBehaviour {

		public class Model {
			public bool isShow;
			public bool isIn;
			public Action<bool, string> modifyCall;
		}

		[SerializeField] string m_InTitle = "修改会内公告";
		[SerializeField] string m_OutTitle = "修改对外公告";
		[SerializeField] string m_InTips = "会内公告";
		[SerializeField] string m_OutTips = "对外公告";

		[SerializeField] InputField m_ContentInput;
		[SerializeField] Text m_TitleText;
		[SerializeField] Text m_TipsText;

		Model m_Model;
		/// <summary>
		/// Start empty and are filled only by this instance's own confirms, not by the team data.
		/// </summary>
		string m_LastInNotice = string.Empty;
		string m_LastOutNotice = string.Empty;

		void Start() {
			// Trimming on end edit turns "  hi " into "hi", and input that is only spaces becomes
			// empty, which Confirm then rejects.
			m_ContentInput.onEndEdit.AddListener(str => {
				m_ContentInput.text = str.Trim();
			});
		}

		public void UpdateModel(Model model) {
			m_Model = model;
			if (m_Model.isShow) {
				gameObject.SetActive(true);
				m_TitleText.text = m_Model.isIn ? m_InTitle : m_OutTitle;
				m_TipsText.text = m_Model.isIn ? m_InTips : m_OutTips;
				SetCharacterLimit(m_Model.isIn);
				SetAsLastContent(m_Model.isIn);
			} else {
				gameObject.SetActive(false);
			}
		}

		void SetAsLastContent(bool isIn) {
			if (isIn) {
				if (!string.IsNullOrEmpty(m_LastInNotice)) {
					m_ContentInput.text = m_LastInNotice;
				} else {
					m_ContentInput.text = "";
				}
			} else {
				if (!string.IsNullOrEmpty(m_LastOutNotice)) {
					m_ContentInput.text = m_LastOutNotice;
				} else {
					m_ContentInput.text = "";
				}
			}
		}

		void SetCharacterLimit(bool isIn) {	//限制公告字数
			// Example: the in-notice allows 80 characters, the out-notice 40.
			int limitWordsCount = isIn ? 80 : 40;
			m_ContentInput.characterLimit = limitWordsCount;
		}

		public void OnClickConfirm() {
			var content = m_ContentInput.text;
			if (string.IsNullOrEmpty(content)) {
				ConfirmationBox.ShowMessage("内容不能为空", null, ConfirmationBoxButtons.Yes, null, ButtonLayoutType.OKButtonOnRight);
				return;
			}
			if (m_Model.isIn) {
				GA.Report(GADesigns.HomeConsortia_ConfirmModifyInNotice);
			} else {
				GA.Report(GADesigns.HomeConsortia_ConfirmModifyOutNotice);
			}
			if (m_Model.modifyCall != null) {
				m_Model.modifyCall(m_Model.isIn, content);
			}
			// Stored after modifyCall returns, whatever it did with the text.
			if (m_Model.isIn) {
				m_LastInNotice = content;
			} else {
				m_LastOutNotice = content;
			}
		}

		public void OnClickCancel() {
			gameObject.SetActive(false);
		}

	}
}
