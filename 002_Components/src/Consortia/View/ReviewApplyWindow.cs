/*
 * Lists join applications in a recycled scroll list and sends the selected ones for agreement or
 * refusal. UpdateModel clears the selection and the handled flag, sets up the scroll list once,
 * builds row models sorted newest first, and scrolls to the top. Each row's selectCall keeps
 * m_SelectUserList in step, keyed by id. OnClickReview passes the selection and the choice to
 * reviewCall with a completion callback that removes the processed rows and redraws or closes.
 * closeCall fires only if something was handled since the last UpdateModel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Components;
using Components.UI;
using Components.User;
using Components.Team;

namespace Consortia.View {
	public class ReviewApplyWindow : MonoBehaviour {

		public class SelectInfo {
			public int id;
			public string userName;
		}

		public class Model {
			public AskJoinTeamList dataList;
			/// <summary>
			/// Arguments: the selected users, agree or refuse, and a completion callback taking the
			/// processed ids and a success flag.
			/// </summary>
			public Action<List<SelectInfo>, bool,
				Action<List<int>, bool>>
					reviewCall;
			public Action closeCall;
		}

		[SerializeField] float m_GridInitPosY = 372.2f;
		[SerializeField] GameObject m_ItemPrefab;
		[SerializeField] ScrollRect m_SrollRect;
		[SerializeField] Scrollbar m_Scrollbar;
		[SerializeField] RectTransform m_GridRectTrans;
		private bool m_IsInitScrollView = false;
		[SerializeField] Vector2 m_CellSize;
		[SerializeField] int CacheCount = 8;
        TrickScrollList<ReviewApplyItemView, ReviewApplyItemView.Model> m_ItemViewList;

        List<ReviewApplyItemView.Model> m_ItemModelList = new List<ReviewApplyItemView.Model>();
		List<SelectInfo> m_SelectUserList = new List<SelectInfo>();

		Model m_Model;
		/// <summary>
		/// Becomes true once any completion reports at least one processed id, and is reset only by
		/// UpdateModel.
		/// </summary>
		bool m_IsHandledApply;

		public void UpdateModel(Model model) {
			m_Model = model;
			m_IsHandledApply = false;
			m_SelectUserList.Clear();
			gameObject.SetActive(true);
			InitTrickScrollList();
			UpdateView();
		}

        void InitTrickScrollList() {
            // Later updates reuse the same list and only refresh its data.
            if (m_IsInitScrollView) return;
            m_ItemViewList = new TrickScrollList<ReviewApplyItemView, ReviewApplyItemView.Model>();
            m_ItemViewList.Init(
                m_SrollRect,
                () => CreateResultItemView(m_ItemPrefab),
                (v, m) => v.Refresh(m),
                m_CellSize,
                CacheCount,
                1);
            m_ItemViewList.RefreshData(null, true);
            m_ItemPrefab.SetActive(false);
            m_IsInitScrollView = true;
        }

        ReviewApplyItemView CreateResultItemView(GameObject prefab) {
            var go = Instantiate(prefab);
            return go.GetComponent<ReviewApplyItemView>();
        }

		void UpdateView() {
			MakeModels(m_Model.dataList);
			Show(m_ItemModelList);
		}

		void MakeModels(AskJoinTeamList dataList) {
			if (m_ItemModelList != null) {
				m_ItemModelList.Clear();
			}
			// dataList.AskJoinList must be non-null.
			for (int i = 0; i < dataList.AskJoinList.Length; i++) {
				var itemModel = new ReviewApplyItemView.Model();
				itemModel.applyInfo = dataList.AskJoinList[i];
				itemModel.selectCall = (id, userName, isSelect) => {
					if (isSelect) {
						// The Exists check keeps ids unique: selecting id 7 twice leaves one
						// entry.
						if (!m_SelectUserList.Exists(t => t.id == id)) {
							SelectInfo info = new SelectInfo();
							info.id = id;
							info.userName = userName;
							m_SelectUserList.Add(info);
						}
					} else {
						if (m_SelectUserList.Exists(t => t.id == id)) {
							m_SelectUserList.RemoveAll(t => t.id == id);
						}
					}
				};
				m_ItemModelList.Add(itemModel);
			}
			// Newest first: times 100, 300 and 200 become 300, 200, 100; orderIndex is then
			// reassigned so shading alternates in display order.
			m_ItemModelList.Sort((ReviewApplyItemView.Model x, ReviewApplyItemView.Model y) => {
				return y.applyInfo.AskJoinTime.CompareTo(x.applyInfo.AskJoinTime);
			});
			for (int i = 0; i < m_ItemModelList.Count; i++) {
				m_ItemModelList[i].orderIndex = i;
			}
		}

		void Show(List<ReviewApplyItemView.Model> itemModelList) {
			m_ItemViewList.RefreshData(itemModelList, true);
			var anchoredPos = m_GridRectTrans.anchoredPosition;
			m_GridRectTrans.anchoredPosition = new Vector2(anchoredPos.x, m_GridInitPosY);
			m_SrollRect.verticalNormalizedPosition = 1;
		}

		public void OnClickReview(bool isAgree) {
			if (isAgree) {
				GA.Report(GADesigns.HomeConsortia_AgreeApply);
			} else {
				GA.Report(GADesigns.HomeConsortia_RefuseApply);
			}
			// With nothing selected, nothing is sent.
			if (m_SelectUserList.Count > 0 && m_Model.reviewCall != null) {
				m_Model.reviewCall(m_SelectUserList, isAgree, (reviewedIdList, isOK) => {
					m_SelectUserList.Clear();
					// Example: rows 1, 2 and 3 with reviewed ids [2] leave 1 and 3, which
					// UpdateOrder renumbers 0 and 1.
					for (int i = 0; i < reviewedIdList.Count; i++) {
						m_ItemModelList.RemoveAll(t => t.applyInfo.Id == reviewedIdList[i]);
					}
					// Flags are cleared along with the selection list so redrawn rows show
					// unselected.
					m_ItemModelList.ForEach(a => a.isSelect = false);
					MessageBox.ShowMessage(isOK ? "处理成功" : "处理异常", null, null);
					if (!m_IsHandledApply) {
						m_IsHandledApply = reviewedIdList.Count > 0;
					}
					// Empties the caller's list after use.
					reviewedIdList.Clear();
					reviewedIdList = null;
					if (m_ItemModelList.Count > 0) {
						UpdateOrder();
						Show(m_ItemModelList);
					} else {
						// An empty list always hides the window, and closeCall runs only if some
						// application was handled.
						if (m_IsHandledApply) {
							gameObject.SetActive(false);
							if (m_Model.closeCall != null) {
								m_Model.closeCall();
							}
						} else {
							gameObject.SetActive(false);
						}
					}
				});
			}
		}

		void UpdateOrder() {
			for (int i = 0; i < m_ItemModelList.Count; i++) {
				m_ItemModelList[i].orderIndex = i;
			}
		}

		/// <summary>
		/// Closing notifies the owner only when an application was handled since the last
		/// UpdateModel.
		/// </summary>
		public void OnClickClose() {
			gameObject.SetActive(false);
			if (m_IsHandledApply && m_Model.closeCall != null) {
				m_Model.closeCall();
			}
		}

	}

}
