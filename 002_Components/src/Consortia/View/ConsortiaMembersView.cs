/*
 * Member list of a consortium, with the leader's kick action. UpdateModel resets the kicked flag
 * and the selection and builds the scroll list once. It then makes one row model per TeamMember,
 * sorts them with ModelComparer and numbers them in that order. Rows report selection through
 * OnClickSelect, which keeps m_SelectUserList free of duplicates and switches the kick button
 * between its gray and bright objects. OnClickKick asks for confirmation and hands the selection
 * to kickMembersCall, whose callback removes the kicked names, clears every selection, renumbers
 * and redraws. OnClickReturn calls returnCall only if a kick removed someone since the last
 * UpdateModel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Components;
using Components.Team;
using Components.User;
using Components.UI;
using GameBase;

namespace Consortia.View
{
    public class ConsortiaMembersView : MonoBehaviour
    {
        #region Inspector Retrieve

        [SerializeField]
        private GameObject m_KickBtnGrayObj;

        [SerializeField]
        private GameObject m_KickBtnBrightObj;

        [SerializeField]
        private GameObject m_ItemPrefab;

        [SerializeField]
        private UnityEngine.UI.ScrollRect m_SrollRect;

        [SerializeField]
        private UnityEngine.UI.Scrollbar m_Scrollbar;

        [SerializeField]
        private RectTransform m_GridRectTrans;

        /// <summary>
        /// Set once InitTrickScrollList has run, so later UpdateModel calls reuse the same scroll
        /// list.
        /// </summary>
        private bool m_IsInitScrollView;
        
        /// <summary>
        /// Grid Y position restored on every Show, together with scrolling to the top.
        /// </summary>
        [SerializeField]
        private float m_GridInitPosY = 372.2f;

        [SerializeField]
        private Vector2 m_CellSize;

        [SerializeField]
        private int CacheCount = 8;
        #endregion

        #region Data Model
        public class Model
        {
            public bool isSelfLeader;

            public string leaderName;

            public TeamMember[] memberList;

            public Action<List<string>, Action<List<string>, bool>> kickMembersCall;

            public Action returnCall;
        }
        #endregion

        #region Variables
        private TrickScrollList<ConsortiaMemberItemView, ConsortiaMemberItemView.Model> m_ItemViewList;

        private Model m_Model;

        private List<ConsortiaMemberItemView.Model> m_ItemModelList = new List<ConsortiaMemberItemView.Model>();

        private List<string> m_SelectUserList = new List<string>();

        /// <summary>
        /// True once any kick callback has reported at least one removed name; reset by
        /// UpdateModel.
        /// </summary>
        private bool m_IsKickedSomeOne;
        #endregion

        #region Update Model
        public void UpdateModel(Model model)
        {
            m_Model = model;
            m_IsKickedSomeOne = false;

            SelectUserList_Clear();

            gameObject.SetActive(true);

            InitTrickScrollList();
            UpdateView(model);
        }

        private void InitTrickScrollList()
        {
            if (m_IsInitScrollView)
            {
                return;
            }

            m_ItemViewList = new TrickScrollList<ConsortiaMemberItemView, ConsortiaMemberItemView.Model>();

            // Init gets a factory that instantiates m_ItemPrefab and a binder that calls Refresh
            // on a row with its model.
            m_ItemViewList.Init(m_SrollRect, ()=> 
            {
                return CreateItemView(m_ItemPrefab);
            }, (v, m)=> 
            {
                v.Refresh(m);
            }, m_CellSize, CacheCount);

            // Starts the list with no data until UpdateView supplies rows.
            m_ItemViewList.RefreshData(null, true);

            m_ItemPrefab.SetActive(false);

            m_IsInitScrollView = true;
        }

        private ConsortiaMemberItemView CreateItemView(GameObject prefab)
        {
            var obj = GameObject.Instantiate(prefab);
            return obj.GetComponent<ConsortiaMemberItemView>();
        }

        private void UpdateView(Model model)
        {
            MakeItemModels(model);
            Show(m_ItemModelList);
        }

        private void MakeItemModels(Model model)
        {
            // The same list instance is reused, cleared and refilled on every update.
            if(m_ItemModelList != null)
            {
                m_ItemModelList.Clear();
            }

            for(int i = 0; i < model.memberList.Length; ++i)
            {
                var itemModel = new ConsortiaMemberItemView.Model();
                itemModel.isSelfLeader = m_Model.isSelfLeader;
                // The leader row is found by comparing names ignoring case.
                itemModel.isLeaderItem = SysImport.strIsEqualIgnoreCase(model.memberList[i].MemberName, model.leaderName);
                itemModel.info = model.memberList[i];
                itemModel.clickSelectCall = OnClickSelect;
                itemModel.isSelect = false;

                m_ItemModelList.Add(itemModel);
            }

            // Sorting comes before numbering, so orderIndex follows display order and the row
            // colours alternate down the sorted list.
            m_ItemModelList.Sort(new ConsortiaMemberItemView.ModelComparer());

            for(int i = 0; i < m_ItemModelList.Count; ++i)
            {
                m_ItemModelList[i].orderIndex = i;
            }
        }

        private void Show(List<ConsortiaMemberItemView.Model> itemModelList)
        {
            m_ItemViewList.RefreshData(itemModelList, true);

            var anchoredPos = m_GridRectTrans.anchoredPosition;
            m_GridRectTrans.anchoredPosition = new Vector2(anchoredPos.x, m_GridInitPosY);

            // 滚到顶端
            m_SrollRect.verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Non-leaders see neither kick button; for a leader exactly one of the two is active, gray
        /// with nothing selected and bright otherwise.
        /// </summary>
        private void UpdateShowKickBtn()
        {
            if (!m_Model.isSelfLeader)
            {
                m_KickBtnGrayObj.SetActive(false);
                m_KickBtnBrightObj.SetActive(false);
                return;
            }

            m_KickBtnGrayObj.SetActive(m_SelectUserList.Count == 0);
            m_KickBtnBrightObj.SetActive(m_SelectUserList.Count > 0);
        }
        #endregion

        #region Operate Select List
        private void SelectUserList_Clear()
        {
            m_SelectUserList.Clear();
            UpdateShowKickBtn();
        }

        private void SelectUserList_Add(string memberName)
        {
            m_SelectUserList.Add(memberName);
            UpdateShowKickBtn();
        }

        private void SelectUserList_Remove(string memberName)
        {
            m_SelectUserList.Remove(memberName);
            UpdateShowKickBtn();
        }
        #endregion

        #region OnClick
        public void OnClickReturn()
        {
            gameObject.SetActive(false);

            if (m_IsKickedSomeOne && m_Model.returnCall != null)
            {
                m_Model.returnCall();
            }
        }

        public void OnClickKick()
        { 
            // With nothing selected the click does nothing, not even the analytics report.
            if (m_SelectUserList.Count < 1)
            {
                return;
            }

            GA.Report(GADesigns.HomeConsortia_Kick);

            ConfirmationBox.ShowMessage(@"亲，您确定要清退所选中的成员吗？", (isYes, obj)=> 
            {
                if (isYes)
                {
                    GA.Report(GADesigns.HomeConsortia_ConfirmKick);

                    if(m_Model.kickMembersCall != null)
                    {
                        // The live m_SelectUserList is passed; the callback receives the names
                        // that were removed and a flag that picks the success or failure message.
                        m_Model.kickMembersCall(m_SelectUserList, (kickedList, isOK)=> 
                        {
                            SelectUserList_Clear();

                            // Each kicked name removes every row model with exactly that name,
                            // compared with case-sensitive Equals.
                            for (int i = 0; i < kickedList.Count; ++i)
                            {
                                m_ItemModelList.RemoveAll((t) =>
                                {
                                    return t.info.MemberName.Equals(kickedList[i]);
                                });
                            }

                            // Selection flags are cleared on the remaining models because
                            // m_SelectUserList was emptied above; otherwise rows would show ticks
                            // the list no longer holds.
                            m_ItemModelList.ForEach((a) =>
                            {
                                a.isSelect = false;
                            });

                            MessageBox.ShowMessage(isOK ? "处理成功" : "处理异常");

                            // Once set, the flag stays true even if a later kick removes nobody.
                            if (!m_IsKickedSomeOne)
                            {
                                m_IsKickedSomeOne = kickedList.Count > 0;
                            }

                            kickedList.Clear();
                            kickedList = null;

                            // Removing rows leaves gaps in orderIndex; renumbering restores 0 to
                            // n-1 and keeps the row colours alternating.
                            UpdateOrder();
                            Show(m_ItemModelList);
                        });
                    }
                }
            });
        }
        #endregion

        #region Others
        private void UpdateOrder()
        {
            for (int i = 0; i < m_ItemModelList.Count; ++i)
            {
                m_ItemModelList[i].orderIndex = i;
            }
        }

        /// <summary>
        /// Callback given to every row: on select it adds the name unless already present, and on
        /// deselect it removes the name only if present, so each name appears at most once.
        /// </summary>
        private void OnClickSelect(string memberName, bool isSelect)
        {
            if (isSelect)
            {
                if (!m_SelectUserList.Contains(memberName))
                {
                    SelectUserList_Add(memberName);
                }
            }
            else
            {
                if (m_SelectUserList.Contains(memberName))
                {
                    SelectUserList_Remove(memberName);
                }
            }
        }
        #endregion
    }
}
