/*
 * Shows the player's game records in three tabs: not-collected, collected and player-shared. All
 * data work goes through callbacks in the Model passed to UpdateModel. For a tab, getDataCallback
 * returns record headers. These are wrapped into item models, sorted, given an order index and
 * handed to a recycling scroll list. Item actions (collect, delete, share, praise) come back
 * through ChangeView, Praise and DeleteGameRecord, which edit the cached list for that tab in
 * place and refresh it. The selected tab is kept in a static field. A single confirm dialog is
 * shared by both delete flows and has its listeners reset each time it opens.
 */
using System;
using System.Collections.Generic;
using Components;
using Components.BaiduSSO;
using Components.GameRecord;
using Components.QA;
using Components.Server.API;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    public class GameRecordManageView : ModelingViewInTime<GameRecordManageView.Model>
    {
        [SerializeField] private GameObject m_ItemPrefab;

        [SerializeField] private Image[] m_TabBtnImages;
        [SerializeField] private Components.UI.TextVerticalGradientColor[] m_TabBtnTexts;

        [SerializeField] private Sprite[] m_TabBtnSprites;

        [SerializeField] private Color[] m_TabBtnColors;

        [SerializeField] private Text m_PlayerNameText;
        [SerializeField] private Text m_BrowseText;
        [SerializeField] private Text m_PraiseText;
        [SerializeField] private Text m_CollectOrDeleteText;
        [SerializeField] private GameObject m_ClearAllBtnObj;

        [SerializeField] private ContactCustomerServiceView m_ServiceView;

        [SerializeField] private GameObject m_RecordCodeInputObj;
        [SerializeField] private Button m_SearchAndPlayBtn;

        [SerializeField] private GameObject m_TopMask;


        [SerializeField] private GameObject m_ShareTitile;

        [SerializeField] private GameObject m_customerServiceEntry;

        /// <summary>
        /// Hide hides the view. Show applies a whole new model. UnChange only updates CanPlayRecord
        /// and reloads the current tab, and only if the view is already open.
        /// </summary>
        public enum ShowType
        {
            Hide,
            Show,
            UnChange
        }

        /// <summary>
        /// The integer values are used as indices into m_TabBtnImages and m_TabBtnTexts, so the tab
        /// buttons must be ordered the same way.
        /// </summary>
        public enum GameRecordType
        {
            NotCollected,
            Collected,
            PlayerShare,
        }

        /// <summary>
        /// Most callbacks take a continuation that the owner must call with the result.
        /// replayCallback and onClickShare are invoked without a null check, so they must be set
        /// whenever items can be replayed or shared.
        /// </summary>
        public class Model
        {
            public Action<GameRecordType, Action<GameRecordType, List<GameRecordHeader>>> getDataCallback;
            public Action<Action<bool>> deleteAllNotCollected;
            public Action<GameRecordType, GameRecordHeader> replayCallback;
            public Action<bool, GameRecordHeader, Action<bool, bool>> praiseCallback;
            public Action<GameRecordHeader, Action<bool, GameRecordHeader>> collectCallback;
            public Action<GameRecordType, GameRecordHeader, Action<bool>> deleteCallback;
            public Action<string, Action<bool>> searchCallback;
            public Action<GameRecordHeader> onClickShare;
            public bool CanPlayRecord;
            public ShowType ShowType;
            /// <summary>
            /// Null means reopen on the last selected tab (m_CurSelectType).
            /// </summary>
            public GameRecordType? ShowTab;
            public bool showCustomerService;
        }

        /// <summary>
        /// Prefix of a pasted record code. The end-edit listener strips this prefix and the
        /// trailing '#' so that only the code stays in the search box.
        /// </summary>
        const string MRecordCodeBeginStr = "#NORNERIO#home.replay.play#";

        private Model m_Model;
        /// <summary>
        /// Static, so it is shared by all instances and survives hiding. A later Show without
        /// ShowTab returns to this tab.
        /// </summary>
        private static GameRecordType m_CurSelectType;
        [SerializeField] private ScrollRect m_SrollRect;
        [SerializeField] private Scrollbar m_Scrollbar;
        [SerializeField] private RectTransform m_GridRectTrans;
        private bool m_IsInitScrollView;
        [SerializeField] private Vector2 m_CellSize;
        /// <summary>
        /// Show resets the grid's anchored y to this value, so every newly loaded list starts
        /// scrolled to the top.
        /// </summary>
        [SerializeField] private float m_GridInitPosY = 372.2f;
        [SerializeField] private int CacheCount = 8;
        private Components.UI.TrickScrollList<GameRecordItemView, GameRecordItemView.Model> m_ItemViewList;

        [SerializeField] private UnityEngine.Events.UnityEvent OnShow;
        [SerializeField] private UnityEngine.Events.UnityEvent OnHide;

        [SerializeField] private InputField m_SearchInput;

        #region 客服

        private const string MChatGuideUrl = "http://pay.example/?platform=mobile";

        #endregion

        #region 删除记录

        [SerializeField] private GameObject m_DeleteAskDlgObj;
        [SerializeField] private Button m_DeleteAskDlgCancelBtn;
        [SerializeField] private Button m_DeleteAskDlgConfirmBtn;
        [SerializeField] private Text m_DeleteAskDlgTipsText;

        /// <summary>
        /// Runs only once per instance, guarded by m_IsInitScrollView. The scroll list creates rows
        /// by cloning m_ItemPrefab and fills each row with Refresh.
        /// </summary>
        private void InitScrollView()
        {
            if (m_IsInitScrollView)
            {
                return;
            }

            m_ItemViewList = new Components.UI.TrickScrollList<GameRecordItemView, GameRecordItemView.Model>();
            var box = m_SrollRect;
            var prefab = m_ItemPrefab;
            m_ItemViewList.Init(box, () => { return CreateResultItemView(prefab); }
                , (v, m) => { v.Refresh(m); }
                , m_CellSize, CacheCount);
            m_ItemViewList.RefreshData(null, true);
            // The template is deactivated after Init so that the prefab object itself is not shown
            // as a row.
            prefab.SetActive(false);
            m_IsInitScrollView = true;

            // Any edit resets the text colour to white, undoing the red that OnClickSearch sets on
            // a failed search.
            m_SearchInput.onValueChanged.AddListener((string str) => { m_SearchInput.textComponent.color = Color.white; });

            m_SearchInput.onEndEdit.AddListener((string str) =>
            {
                if (str.Contains(MRecordCodeBeginStr))
                {
                    int leftIndex = MRecordCodeBeginStr.Length;
                    // This is the length of the code between the prefix and the final '#'.
                    // Example: prefix + "abc#" has length P+4, so rightIndex is 3 and Substring(P,
                    // 3) gives "abc". The offsets assume the prefix starts the string.
                    int rightIndex = str.Length - MRecordCodeBeginStr.Length - 1;

                    // Requiring rightIndex > 0 skips input that holds nothing but the prefix and
                    // '#'.
                    if (rightIndex > 0 && str.EndsWith("#"))
                    {
                        m_SearchInput.text = str.Substring(leftIndex, rightIndex);
                    }
                }
            });
        }

        private GameRecordItemView CreateResultItemView(GameObject prefab)
        {
            var obj = GameObject.Instantiate(prefab);
            return obj.GetComponent<GameRecordItemView>();
        }

        /// <summary>
        /// The three ShowType cases are exclusive. Hide returns early, UnChange returns early, and
        /// only Show reaches the full setup below.
        /// </summary>
        protected override void UpdateModel(Model model, ref float timeTaken)
        {
            if (model.ShowType == ShowType.Hide)
            {
                Hide();
                return;
            }

            if (model.ShowType == ShowType.UnChange)
            {
                // UnChange is ignored while the view is hidden or before any Show has stored a
                // model.
                if (!gameObject.activeSelf || m_Model == null)
                {
                    return;
                }

                // Only CanPlayRecord is taken from the incoming model. Its callbacks and other
                // fields are ignored, and the tab buttons are not restyled.
                m_Model.CanPlayRecord = model.CanPlayRecord;

                ShowWhichTab(m_CurSelectType, model.CanPlayRecord);
                return;
            }

            m_Model = model;
            m_TopMask.SetActive(false);
            m_customerServiceEntry.SetActive(model.showCustomerService);
            InitScrollView();
            gameObject.SetActive(true);
            SetTabBtnSelect((model.ShowTab ?? m_CurSelectType), model.CanPlayRecord);
            OnShow.Invoke();
        }

        /// <summary>
        /// Records the tab as current, restyles every tab button and then loads the tab's data.
        /// Sprite 0 and colours 0 and 1 mark the selected tab; sprite 1 and colours 2 and 3 mark
        /// the rest. m_TabBtnSprites needs at least 2 entries and m_TabBtnColors at least 4.
        /// </summary>
        private void SetTabBtnSelect(GameRecordType type, bool canPlayRecord, SelectItemInfo selectRecord = null)
        {
            m_CurSelectType = type;

            for (int i = 0; i < m_TabBtnImages.Length; i++)
            {
                m_TabBtnImages[i].sprite = m_TabBtnSprites[(i == (int) type ? 0 : 1)];

                if (i == (int) type)
                {
                    m_TabBtnTexts[i].colorTop = m_TabBtnColors[0];
                    m_TabBtnTexts[i].colorBottom = m_TabBtnColors[1];
                    m_TabBtnTexts[i].GetComponent<Shadow>().effectColor = m_TabBtnColors[1];
                }
                else
                {
                    m_TabBtnTexts[i].colorTop = m_TabBtnColors[2];
                    m_TabBtnTexts[i].colorBottom = m_TabBtnColors[3];
                    m_TabBtnTexts[i].GetComponent<Shadow>().effectColor = m_TabBtnColors[2];
                }
            }

            ShowWhichTab(type, canPlayRecord, selectRecord);
        }

        /// <summary>
        /// Toggles the controls that belong to each tab, then requests the records. If
        /// getDataCallback is null, the list keeps whatever it showed before.
        /// </summary>
        private void ShowWhichTab(GameRecordType type, bool canPlayRecord, SelectItemInfo selectRecord = null)
        {
            m_ClearAllBtnObj.SetActive(type == GameRecordType.NotCollected);
            m_RecordCodeInputObj.SetActive(type == GameRecordType.PlayerShare);
            m_SearchAndPlayBtn.interactable = canPlayRecord;
            m_PlayerNameText.transform.parent.gameObject.SetActive(type == GameRecordType.PlayerShare);
            m_CollectOrDeleteText.text = type == GameRecordType.NotCollected ? "收藏" : "删除";
            // The browse column is hidden on every tab.
            m_BrowseText.transform.parent.gameObject.SetActive(false);
            m_PraiseText.transform.parent.gameObject.SetActive(type != GameRecordType.NotCollected);

            if (m_Model.getDataCallback != null)
            {
                CancellableWaiting.CreateInstance("正在获取数据,请稍候...", 3f);

                // Shared by the data callback and the cancel callback. After the user cancels, a
                // late data reply is dropped and the list stays empty.
                bool isCanceled = false;
                m_Model.getDataCallback(type, (recordType, dataList) =>
                {
                    if (!isCanceled)
                    {
                        CancellableWaiting.ClearInstance();

                        List<GameRecordItemView.Model> modelList = null;

                        // The list is chosen by the requested type. The recordType handed back by
                        // the callback is not used.
                        switch (type)
                        {
                            case GameRecordType.NotCollected:
                                // Passed by ref so the cached field is created if it is null, or
                                // refilled in place otherwise. Later item actions edit this same
                                // list instance.
                                modelList = MakeItemViewModel(type, ref m_NotCollectModelList, dataList, selectRecord, canPlayRecord);
                                break;
                            case GameRecordType.Collected:
                                modelList = MakeItemViewModel(type, ref m_CollectModelList, dataList, selectRecord, canPlayRecord);
                                break;
                            case GameRecordType.PlayerShare:
                                modelList = MakeItemViewModel(type, ref m_PlayerShareModelList, dataList, selectRecord, canPlayRecord);
                                break;
                        }

                        // The data arrives through the callback, possibly later, so the list is
                        // only shown once the headers are in.
                        Show(modelList);
                    }
                });

                CancellableWaiting.SetCancelCallback(() =>
                {
                    isCanceled = true;
                    Show(null);
                });
            }
        }

        /// <summary>
        /// Per-tab caches of the item models currently loaded. Item actions remove entries by their
        /// order, so each order must equal its index in these lists.
        /// </summary>
        private List<GameRecordItemView.Model> m_NotCollectModelList = new List<GameRecordItemView.Model>();
        private List<GameRecordItemView.Model> m_CollectModelList = new List<GameRecordItemView.Model>();
        private List<GameRecordItemView.Model> m_PlayerShareModelList = new List<GameRecordItemView.Model>();

        /// <summary>
        /// Clears and rebuilds the tab's cache from dataList. dataList must not be null, because
        /// its Count is read directly; an empty list gives an empty tab. Each item's praise,
        /// delete, replay and change actions point back into this view, while collectCallback goes
        /// straight to the owner.
        /// </summary>
        private List<GameRecordItemView.Model> MakeItemViewModel(GameRecordType type, ref List<GameRecordItemView.Model> itemModelList, List<GameRecordHeader> dataList, SelectItemInfo selectRecord, bool canPlayRecord)
        {
            if (itemModelList == null)
            {
                itemModelList = new List<GameRecordItemView.Model>();
            }
            else
            {
                itemModelList.Clear();
            }

            for (int i = 0; i < dataList.Count; i++)
            {
                var temp = new GameRecordItemView.Model();
                temp.collectCallback = m_Model.collectCallback;
                temp.praiseCallback = Praise;
                temp.deleteCallback = DeleteGameRecord;
                temp.recordInfo = dataList[i];
                temp.recordType = type;
                temp.replayCallback = OnReplay;
                temp.changeAction = ChangeView;
                temp.IsPlayBtnEnabled = canPlayRecord;

                itemModelList.Add(temp);
            }

            SortItemViewModels(itemModelList, selectRecord);

            // Orders are assigned after sorting, so they match final positions, including the
            // pinned selected record at index 0.
            for (int i = 0; i < itemModelList.Count; i++)
            {
                itemModelList[i].order = i;
            }

            return itemModelList;
        }

        private void OnReplay(GameRecordType type, GameRecordHeader recordInfo)
        {
            m_Model.replayCallback(type, recordInfo);
        }

        /// <summary>
        /// The local like count follows the isPraised value in the reply; isSuccess is not checked.
        /// </summary>
        private void Praise(GameRecordType recordType, bool isCancel, GameRecordHeader record)
        {
            if (m_Model.praiseCallback != null)
            {
                m_Model.praiseCallback(isCancel, record, (isSuccess, isPraised) =>
                {
                    ChangePraiseState(recordType, record.ID, isPraised);
                });
            }
        }

        /// <summary>
        /// The NotCollected tab has no case here, matching its hidden praise column.
        /// </summary>
        private void ChangePraiseState(GameRecordType recordType, string recordId, bool isPraised)
        {
            switch (recordType)
            {
                case GameRecordType.Collected:
                    UpdatePraiseDataAndShow(ref m_CollectModelList, recordId, isPraised);

                    break;
                case GameRecordType.PlayerShare:
                    UpdatePraiseDataAndShow(ref m_PlayerShareModelList, recordId, isPraised);

                    break;
            }
        }

        /// <summary>
        /// Adds one like or removes one on every entry with this ID, sets ILoveIt and refreshes the
        /// list. Example: LikeCount 5 becomes 6 on praise and 4 on unpraise.
        /// </summary>
        private void UpdatePraiseDataAndShow(ref List<GameRecordItemView.Model> itemModelList, string recordId, bool isPraised)
        {
            var addAmount = isPraised ? 1 : -1;

            for (int i = 0; i < itemModelList.Count; i++)
            {
                if (itemModelList[i].recordInfo.ID.Equals(recordId))
                {
                    itemModelList[i].recordInfo.LikeCount += addAmount;
                    itemModelList[i].recordInfo.ILoveIt = isPraised;
                    m_ItemViewList.RefreshData(itemModelList, true);
                }
            }
        }

        /// <summary>
        /// Negating CompareTo sorts newest SaveTime first. Then the first entry whose ID matches
        /// selectRecord is moved to the top and flagged isSelect. Example: times 10, 30, 20 sort to
        /// 30, 20, 10. If the record with time 10 is selected, the result is 10, 30, 20.
        /// </summary>
        private void SortItemViewModels(List<GameRecordItemView.Model> itemModelList, SelectItemInfo selectRecord)
        {
            itemModelList.Sort(delegate(GameRecordItemView.Model x, GameRecordItemView.Model y) { return -x.recordInfo.SaveTime.CompareTo(y.recordInfo.SaveTime); });

            if (selectRecord != null)
            {
                for (int i = 0; i < itemModelList.Count; i++)
                {
                    if (itemModelList[i].recordInfo.ID == selectRecord.record.ID)
                    {
                        var temp = itemModelList[i];
                        itemModelList.RemoveAt(i);
                        temp.isSelect = true;
                        itemModelList.Insert(0, temp);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts null, which the cancel path uses to empty the list.
        /// </summary>
        private void Show(List<GameRecordItemView.Model> itemModelList)
        {
            m_ItemViewList.RefreshData(itemModelList, true);

            var oldPos = m_GridRectTrans.anchoredPosition;
            m_GridRectTrans.anchoredPosition = new Vector2(oldPos.x, m_GridInitPosY);
        }

        /// <summary>
        /// Applies an item action to the cached list of that tab. Removal deletes the entry at
        /// itemModel.order and decrements the order of every later entry, so orders stay equal to
        /// indices. Example: with orders 0 to 4, removing 2 renumbers the old 3 and 4 to 2 and 3.
        /// </summary>
        private void ChangeView(GameRecordType type, GameRecordItemView.GameRecordAction actionType, GameRecordItemView.Model itemModel)
        {
            switch (type)
            {
                case GameRecordType.NotCollected:
                    if (actionType == GameRecordItemView.GameRecordAction.Share)
                    {
                        // Sharing an uncollected record switches to the Collected tab with that
                        // record pinned at the top, then hands it to onClickShare. The play-button
                        // state comes from the item, not from m_Model.
                        SetTabBtnSelect(GameRecordType.Collected, itemModel.IsPlayBtnEnabled, new SelectItemInfo {record = itemModel.recordInfo});
                        m_Model.onClickShare(itemModel.recordInfo);
                    }
                    else if (actionType == GameRecordItemView.GameRecordAction.Collect)
                    {
                        // Only the local list changes here. The item's collect callback does the
                        // actual collecting.
                        m_NotCollectModelList.RemoveAt(itemModel.order);

                        if (m_NotCollectModelList.Count > itemModel.order)
                        {
                            for (int i = itemModel.order; i < m_NotCollectModelList.Count; i++)
                            {
                                m_NotCollectModelList[i].order--;
                            }
                        }
                        m_ItemViewList.RefreshData(m_NotCollectModelList, true);
                    }

                    break;
                case GameRecordType.Collected:
                    if (actionType == GameRecordItemView.GameRecordAction.Delete)
                    {
                        m_CollectModelList.RemoveAt(itemModel.order);

                        if (m_CollectModelList.Count > itemModel.order)
                        {
                            for (int i = itemModel.order; i < m_CollectModelList.Count; i++)
                            {
                                m_CollectModelList[i].order--;
                            }
                        }

                        m_ItemViewList.RefreshData(m_CollectModelList, true);
                    }
                    else if (actionType == GameRecordItemView.GameRecordAction.Share)
                    {
                        m_Model.onClickShare(itemModel.recordInfo);
                    }

                    break;
                case GameRecordType.PlayerShare:
                    if (actionType == GameRecordItemView.GameRecordAction.Share)
                    {
                        m_Model.onClickShare(itemModel.recordInfo);
                    }
                    else if (actionType == GameRecordItemView.GameRecordAction.Delete)
                    {
                        m_PlayerShareModelList.RemoveAt(itemModel.order);

                        if (m_PlayerShareModelList.Count > itemModel.order)
                        {
                            for (int i = itemModel.order; i < m_PlayerShareModelList.Count; i++)
                            {
                                m_PlayerShareModelList[i].order--;
                            }
                        }

                        m_ItemViewList.RefreshData(m_PlayerShareModelList, true);
                    }

                    break;
            }
        }

        /// <summary>
        /// An empty input does nothing beyond the analytics report. On failure, the error text
        /// replaces the input in red, and the next edit turns it white again through the listener
        /// added in InitScrollView.
        /// </summary>
        public void OnClickSearch()
        {
            GA.Report(GADesigns.GameRecord_ClickSearch);

            if (string.IsNullOrEmpty(m_SearchInput.text))
            {
                return;
            }

            if (m_Model.searchCallback != null)
            {
                m_Model.searchCallback(m_SearchInput.text, (isSuccess) =>
                {
                    if (isSuccess == false)
                    {
                        m_SearchInput.text = "口令码有误，请输入正确的口令码";
                        m_SearchInput.textComponent.color = Color.red;
                    }
                });
            }
        }

        public void OnClickNotCollectedTab()
        {
            SetTabBtnSelect(GameRecordType.NotCollected, m_Model.CanPlayRecord);
        }

        public void OnClickCollectedTab()
        {
            SetTabBtnSelect(GameRecordType.Collected, m_Model.CanPlayRecord);
        }

        public void OnClickPlayerShareTab()
        {
            SetTabBtnSelect(GameRecordType.PlayerShare, m_Model.CanPlayRecord);
        }

        public void OnClickGetPlayerRecord()
        {
        }

        public void OnClickReturn()
        {
            Hide();
        }

        /// <summary>
        /// Also closes the customer-service panel, so it is not left open when the view is shown
        /// again.
        /// </summary>
        private void Hide()
        {
            m_TopMask.SetActive(false);
            m_ServiceView.Close();
            gameObject.SetActive(false);
            OnHide.Invoke();
        }

        public void OnClickContactCustomerService()
        {
            GA.Report(GADesigns.GameRecord_ContactCustomerService);
            // The URL is fetched first and then opened with Application.OpenURL. On error, the
            // user gets the bad-response tip and the exception is logged. AddTo ties the
            // subscription to this component's lifetime.
            QAWebComm.GetChatUrl(MChatGuideUrl).Subscribe(Application.OpenURL, (err) =>
            {
                MessageBox.BadServerRespTips();
                DebugWrapper.LogExceptionWithExtraMessage(err, "获取联系客服url失败");
            }).AddTo(this);
        }

        /// <summary>
        /// Only opens the confirm dialog. The delete request is sent from Delete_Confirm when the
        /// user confirms.
        /// </summary>
        private void DeleteGameRecord(GameRecordItemView.Model itemModel)
        {
            ShowDeleteAskDlgDeleteCollete("确定删除该局录像？", Delete_Confirm, itemModel);
        }

        private void ShowDeleteAskDlgDeleteCollete(string tips, Action<GameRecordItemView.Model> confirmCallback, GameRecordItemView.Model itemModel)
        {
            // ShowDeleteAskDlg removes all confirm listeners, so it must run before this item's
            // handler is added. Otherwise the handler would be wiped, or handlers from earlier
            // items would stay attached.
            ShowDeleteAskDlg(tips);
            m_DeleteAskDlgConfirmBtn.onClick.AddListener(() => { if (confirmCallback != null) confirmCallback(itemModel); });
        }

        private void Delete_Confirm(GameRecordItemView.Model itemModel)
        {
            GA.Report(GADesigns.GameRecord_ConfirmDeleteCollect);

            if (m_Model.deleteCallback != null)
            {
                // On failure the dialog stays open and a message is shown. On success the dialog
                // closes and ChangeView removes the item from the local list.
                m_Model.deleteCallback(itemModel.recordType, itemModel.recordInfo, (isSuccess) =>
                {
                    if (isSuccess)
                    {
                        m_DeleteAskDlgObj.SetActive(false);
                        ChangeView(itemModel.recordType, GameRecordItemView.GameRecordAction.Delete, itemModel);
                    }
                    else
                    {
                        MessageBox.ShowMessage("删除异常");
                    }
                });
            }
        }

        public void OnClickClearAllNotCollect()
        {
            // Checks the cached NotCollected list, which reflects the last time that tab was
            // loaded.
            if (m_NotCollectModelList.Count < 1)
            {
                return;
            }

            GA.Report(GADesigns.GameRecord_ClickClearNotCollectBtn);
            ShowDeleteAskDlgDeleteAll("确定清空临时牌局录像？", ConfirmDeleteAllNotCollect);
        }


        private void ConfirmDeleteAllNotCollect()
        {
            GA.Report(GADesigns.GameRecord_ConfirmClearNotCollect);

            if (m_Model.deleteAllNotCollected != null)
            {
                m_Model.deleteAllNotCollected((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        m_DeleteAskDlgObj.SetActive(false);
                        m_NotCollectModelList.Clear();

                        // The cache is always cleared, but the visible list is emptied only when
                        // the NotCollected tab is showing, so another tab's rows stay intact.
                        if (m_CurSelectType == GameRecordType.NotCollected)
                        {
                            m_ItemViewList.RefreshData(null, true);
                        }
                    }
                    else
                    {
                        MessageBox.ShowMessage("清空所有未收藏记录失败");
                    }
                });
            }
        }

        private void ShowDeleteAskDlgDeleteAll(string tips, Action confirmCallback)
        {
            ShowDeleteAskDlg(tips);
            m_DeleteAskDlgConfirmBtn.onClick.AddListener(() => { if (confirmCallback != null) confirmCallback(); });
        }


        /// <summary>
        /// Rebuilds the cancel listener and strips all confirm listeners. Callers then attach the
        /// one confirm action for this use.
        /// </summary>
        private void ShowDeleteAskDlg(string tips)
        {
            m_DeleteAskDlgObj.SetActive(true);
            m_DeleteAskDlgTipsText.text = tips;
            m_DeleteAskDlgCancelBtn.onClick.RemoveAllListeners();
            m_DeleteAskDlgCancelBtn.onClick.AddListener(() => m_DeleteAskDlgObj.SetActive(false));
            m_DeleteAskDlgConfirmBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Names a record to pin at the top of a tab after loading. It is matched by record ID in
        /// SortItemViewModels.
        /// </summary>
        protected class SelectItemInfo
        {
            public GameRecordHeader record;
        }

        #endregion
    }
}
