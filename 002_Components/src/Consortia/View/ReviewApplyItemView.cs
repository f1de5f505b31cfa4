/*
 * Renders one row of the join-review list and its selection toggle. Refresh binds a model, shows
 * the applicant's name (later replaced by the alias lookup), the apply date and the message, and
 * shows selection through the select image's alpha. OnClickSelect flips the state, writes it back
 * into the model so a reused row keeps it, and reports the id, name and new state through
 * selectCall.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Components.Team;
using Components.User;

namespace Consortia.View {
	public class ReviewApplyItemView : MonoBehaviour {

		public class Model {
			public int orderIndex;
			public bool isSelect;
			public AskJoinTeamItem applyInfo;
			public Action<int, string, bool> selectCall;
		}

		[SerializeField] Image m_Bg;
		[SerializeField] Color[] m_BgColor;
		[SerializeField] Image m_SelectImage;
		[SerializeField] Text m_NameText;
		[SerializeField] Text m_ApplyTimeText;
		[SerializeField] Text m_ApplyWordsText;

		Model m_Model;
		bool m_IsSelect = false;

		public void Refresh(Model model) {
			m_Model = model;
			m_Bg.color = m_BgColor[m_Model.orderIndex % 2 == 0 ? 0 : 1];
			// Copied from the model so that toggling continues from the bound model's state when
			// the row is rebound.
			m_IsSelect = m_Model.isSelect;
			ShowIsSelect(m_Model.isSelect);
            // A reused row disposes the previous applicant's lookup before starting one for the
            // new name.
            _updateAliasTask?.Dispose();
			m_NameText.text = m_Model.applyInfo.MemberName;
            _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(m_Model.applyInfo.MemberName, nameStr => {
                m_NameText.text = nameStr;
            });
			ShowCreateTime(m_Model.applyInfo.AskJoinTime);
			// A null Content shows as empty.
			m_ApplyWordsText.text = m_Model.applyInfo.Content ?? "";
		}

		void ShowCreateTime(long applyTime) {
			m_ApplyTimeText.text = TimeUtility.TimeSpanToDateTime(m_Model.applyInfo.AskJoinTime).ToString("yyyy/MM/dd");
		}

		void ShowIsSelect(bool isSelect) {
			var nowColor = m_SelectImage.color;
			// Only alpha changes: 1 shows the mark, 0 hides it, and the colour is kept.
			m_SelectImage.color = new Color(nowColor.r, nowColor.g, nowColor.b, isSelect ? 1 : 0);
		}

		public void OnClickSelect() {
			m_IsSelect = !m_IsSelect;
			m_Model.isSelect = m_IsSelect;
			ShowIsSelect(m_IsSelect);
			if (m_Model.selectCall != null) {
				m_Model.selectCall(m_Model.applyInfo.Id, m_Model.applyInfo.MemberName, m_IsSelect);
			}
		}

        System.IDisposable _updateAliasTask;
	}
}
