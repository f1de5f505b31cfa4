/*
 * Renders one row of a consortia list and forwards its apply button. Refresh stores the model and
 * writes the level, name, member count, prestige and money, shading the row by orderIndex parity.
 * OnClickApply hands the stored consortiaInfo to applyCall, so Refresh must run first. Comparer
 * orders rows by level, then prestige, both descending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Components.Team;

namespace Consortia.View {

	public class ConsortiaWorldItemView : MonoBehaviour {

		public class Model {
			public int orderIndex;
			public TeamInfo consortiaInfo;
			public Action<TeamInfo> applyCall;
		}

		[SerializeField] Image m_Bg;
		[SerializeField] Color[] m_BgColor;
		[SerializeField] Text m_LevelText;
		[SerializeField] Text m_NameText;
		[SerializeField] Text m_AmountText;
		[SerializeField] Text m_PrestigeText;
		[SerializeField] Text m_BlessingText;

		Model m_Model;

		public void Refresh(Model model) {
			m_Model = model;
			// Even indexes use m_BgColor[0] and odd ones m_BgColor[1], so the array needs at least
			// two entries.
			m_Bg.color = m_BgColor[m_Model.orderIndex % 2 == 0 ? 0 : 1];
			m_LevelText.text = m_Model.consortiaInfo.Level.ToString();
			m_NameText.text = m_Model.consortiaInfo.TeamName;
			m_AmountText.text = m_Model.consortiaInfo.MemberCount.ToString();
			m_PrestigeText.text = m_Model.consortiaInfo.Prestige.ToString();
			m_BlessingText.text = m_Model.consortiaInfo.Money.ToString();
		}

		public void OnClickApply() {
			GA.Report(GADesigns.HomeConsortia_Apply);
			if (m_Model.applyCall != null) {
				m_Model.applyCall(m_Model.consortiaInfo);
			}
		}

		public class Comparer : IComparer<Model> {
			public int Compare(Model x, Model y) {
				// Example: levels 5 and 3 give 3 - 5 = -2, so x sorts first; equal level and
				// prestige give 0.
				if (x.consortiaInfo.Level != y.consortiaInfo.Level) {
					return y.consortiaInfo.Level - x.consortiaInfo.Level;
				}
				return y.consortiaInfo.Prestige - x.consortiaInfo.Prestige;
			}
		}

	}
}
