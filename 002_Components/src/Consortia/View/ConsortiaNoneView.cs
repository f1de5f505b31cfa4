/*
 * Screen for a player with no consortium: lists consortia in a scroll view and offers search,
 * create and help actions. UpdateModel with isShow activates the object, builds the scroll list on
 * first use and sorts the model's dataList with ConsortiaWorldItemView.Comparer. It then numbers
 * the list, fills the scroll view and raises OnShow. Hiding, whether from the model or the return
 * button, deactivates the object and raises OnHide. Search and create send an analytics report and
 * forward to the model's callbacks; search does so only when the box has text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Components;
using Components.Browser;
using Components.UI;
using Components.User;

namespace Consortia.View
{
    public class ConsortiaNoneView : ModelingViewInTime<ConsortiaNoneView.Model>
    {
        #region Inspector Retrieve
        [SerializeField]
        private UnityEngine.UI.InputField m_SearchInput;

        [SerializeField]
        private GameObject m_ItemPrefab;

        [SerializeField]
        private UnityEngine.UI.ScrollRect m_SrollRect;
        
        [SerializeField]
        private UnityEngine.UI.Scrollbar m_Scrollbar;

        [SerializeField]
        private RectTransform m_GridRectTrans;

        /// <summary>
        /// Set after the first InitScrollView, so the scroll list and its rows are created once.
        /// </summary>
        private bool m_IsInitScrollView;
        private List<ConsortiaWorldItemView.Model> m_ItemModelList = new List<ConsortiaWorldItemView.Model>();

        [SerializeField]
        private float m_GridInitPosY = 372.2f;

        [SerializeField]
        private Vector2 m_CellSize;

        [SerializeField]
        private int CacheCount = 8;

        /// <summary>
        /// Raised after the list has been filled, on each show.
        /// </summary>
        [SerializeField]
        private UnityEvent OnShow;

        /// <summary>
        /// Raised after the object is deactivated, on both hide paths.
        /// </summary>
        [SerializeField]
        private UnityEvent OnHide;
        #endregion

        #region Data Model
        public class Model
        {
            public bool isShow;

            public List<ConsortiaWorldItemView.Model> dataList;

            public Action<string> searchCall;

            public Action createCall;
        }
        #endregion

        #region Variables
        private TrickScrollList<ConsortiaWorldItemView, ConsortiaWorldItemView.Model> m_ItemViewList;

        private Model m_Model;
        #endregion

        #region Unity Callback
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            m_Model = model;

            if (m_Model.isShow)
            {
                gameObject.SetActive(true);

                InitScrollView();

                UpdateView();

                OnShow.Invoke();
            }
            else
            {
                Hide();
            }
        }
        #endregion

        #region Show

        private void InitScrollView()
        {
            if (m_IsInitScrollView)
            {
                return;
            }

            m_ItemViewList = new TrickScrollList<ConsortiaWorldItemView, ConsortiaWorldItemView.Model>();

            // The factory instantiates m_ItemPrefab and the binder refreshes a row with its model;
            // cell size and CacheCount come from the inspector.
            m_ItemViewList.Init(m_SrollRect, () =>
            {
                return CreateResultItemView(m_ItemPrefab);
            }, (v, m) =>
            {
                v.Refresh(m);
            }, m_CellSize, CacheCount);

            m_ItemViewList.RefreshData(null, true);

            m_ItemPrefab.SetActive(false);

            m_IsInitScrollView = true;
		}

        private ConsortiaWorldItemView CreateResultItemView(GameObject prefab)
        {
            var obj = GameObject.Instantiate(prefab);
            return obj.GetComponent<ConsortiaWorldItemView>();
        }

        private void UpdateView()
        {
            OrderConsortiaList(m_Model.dataList);
            Show(m_ItemModelList);
        }

        private void OrderConsortiaList(List<ConsortiaWorldItemView.Model> dataList)
        { 
            if(m_ItemModelList != null)
            {
                m_ItemModelList.Clear();
            }

            // The model's own list is adopted, not copied, so the sort and the orderIndex values
            // below also change the caller's list and its items.
            m_ItemModelList = m_Model.dataList;

            m_ItemModelList.Sort(new ConsortiaWorldItemView.Comparer());

            for(int i = 0; i < m_ItemModelList.Count; ++i)
            {
                // orderIndex follows the sorted order, giving each row its display position.
                m_ItemModelList[i].orderIndex = i;
            }
        }

        private void Show(List<ConsortiaWorldItemView.Model> itemModelList)
        {
            m_ItemViewList.RefreshData(itemModelList, true);

            // Resets the grid to its inspector Y and scrolls to the top, so each show starts at
            // the first entry.
            var anchoredPos = m_GridRectTrans.anchoredPosition;
            m_GridRectTrans.anchoredPosition = new Vector2(anchoredPos.x, m_GridInitPosY);

            // 滚到顶端
            m_SrollRect.verticalNormalizedPosition = 1;
        }
        #endregion

        #region OnClick
        public void OnClickCreate()
        {
            GA.Report(GADesigns.HomeConsortia_Create);
            if(m_Model.createCall != null)
            {
                m_Model.createCall();
            }
        }

        public void OnClickSearch()
        {
            // An empty search box sends nothing and reports nothing; text made only of spaces is
            // still sent.
            if(string.IsNullOrEmpty(m_SearchInput.text))
            {
                return;
            }

            GA.Report(GADesigns.HomeConsortia_Search);
            if(m_Model.searchCall != null)
            {
                m_Model.searchCall(m_SearchInput.text);
            }
        }

		public void OnClickReturn()
        {
            Hide();
        }

        public void OnClickHelp()
        {
            GA.Report(GADesigns.HomeConsortia_NoneHelp);
            BrowserHelper.OpenURL(ConsortiaConst.HELP_URL, "", "返回游戏", null);
        }

        /// <summary>
        /// Shared by the model's hide path and the return button, so OnHide fires the same way for
        /// both.
        /// </summary>
        private void Hide()
        {
			gameObject.SetActive(false);
			OnHide.Invoke();
		}
        #endregion

    }
}
