/*
 * Shows one game record as a list row and forwards the row's button presses to callbacks held in
 * its Model. Refresh stores the model and redraws every part from it, so a row object can be
 * reused for another record. The share and collect presses both run the collect callback and wait
 * for its reply. On success they play a star animation, store the returned header and report the
 * change. A top mask blocks input until that sequence ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UniRx;
using DG.Tweening;
using Components;
using Components.User;
using Common.GameConfig;
using CheerNow;
using Components.GameRecord;
using CheerNow.XEvent;

namespace Home
{
    public class GameRecordItemView : MonoBehaviour
    {
        [SerializeField] Image m_GameLogoImage;
        [SerializeField] SpriteAtlas m_LogoAtlas;
        [SerializeField] Text m_GameNameText;
        [SerializeField] GameObject m_BigWinObj;
        [SerializeField] Text m_PlayerNameText;
        [SerializeField] Text m_WinValueText;
        [SerializeField] Color[] m_WinValueColors;
        [SerializeField] int[] m_WinValueSizes;
        [SerializeField] Text m_TimeText;
        [SerializeField] Text m_BrowseCountText;
        [SerializeField] Image m_PraiseImage;
        [SerializeField] Sprite[] m_PraiseSprites;
        [SerializeField] Text m_PraiseCountText;
        [SerializeField] Button m_PlayBtn;
        [SerializeField] GameObject m_CollectObj;
        [SerializeField] GameObject m_DeleteObj;

        [SerializeField] Image m_BgImage;
        [SerializeField] Color[] m_BgColors;
        [SerializeField] Color m_BgSelectColor;

        [SerializeField] GameObject m_ShareBtn;

        [SerializeField] RectTransform m_StarTrans;
        [SerializeField] Image m_StarImage;
        [SerializeField] RectTransform m_StarSourceParentTrans;
        [SerializeField] RectTransform m_StarTargetParentTrans;
        [SerializeField] GameObject m_TopMask;

        /// <summary>
        /// Set by Refresh; every click handler reads its callbacks and record from here.
        /// </summary>
        Model m_Model;

        public void Refresh(Model model)
        {
            m_Model = model;

            m_GameLogoImage.sprite = m_LogoAtlas.GetSprite(model.recordInfo.GameSign);
            ShowGameName();
            ShowPlayerName();
            m_BigWinObj.SetActive(model.recordInfo.IsBigWin);
            ShowWinValue();
            m_TimeText.text = model.recordInfo.SaveTime.ToString("yyyy/MM/dd HH:mm");
            ShowBrowseCount();
            ShowPraiseCount();
            m_PlayBtn.interactable = model.IsPlayBtnEnabled;
            // Exactly one of the delete and collect objects is active. Uncollected records get the
            // collect object; every other record type gets delete.
            m_DeleteObj.SetActive(model.recordType != GameRecordManageView.GameRecordType.NotCollected);
            m_CollectObj.SetActive(model.recordType == GameRecordManageView.GameRecordType.NotCollected);

            if (m_Model.isSelect)
            {
                m_BgImage.color = m_BgSelectColor;
            }
            else
            {
                // Rows alternate two background colours by parity: order 4 uses index 0 and order
                // 3 uses index 1. A negative odd order such as -1 gives -1 % 2 == -1, so it also
                // uses index 1.
                m_BgImage.color = m_BgColors[model.order % 2 == 0 ? 0 : 1];
            }
        }

        void ShowGameName()
        {
            // Falls back to the raw game sign as the name when no config entry exists for it.
            var gameConfig = Configs.GetGameConfig(m_Model.recordInfo.GameSign);
            if (gameConfig != null)
            {
                m_GameNameText.text = gameConfig.ShortGameName;
            }
            else
            {
                m_GameNameText.text = m_Model.recordInfo.GameSign;
            }
        }

        /// <summary>
        /// Keeps the pending alias lookup so a later Refresh can cancel it. Otherwise a reply for
        /// an earlier record could overwrite the name of the record now shown.
        /// </summary>
        IDisposable _updateAliasTask;

        void ShowPlayerName()
        {
            _updateAliasTask?.Dispose();
            if (m_Model.recordType == GameRecordManageView.GameRecordType.PlayerShare)
            {
                m_PlayerNameText.transform.parent.gameObject.SetActive(true);

                var playerName = m_Model.recordInfo.UserName;
                // Shows the stored user name at once. UpdateAsAliasAndUsername is handed the same
                // setter, so it can replace that text later through the subscription kept in
                // _updateAliasTask.
                SetNameText(playerName);

                _updateAliasTask = UserCtrler.UpdateAsAliasAndUsername(playerName, SetNameText);
            }
            else
            {
                m_PlayerNameText.transform.parent.gameObject.SetActive(false);
            }

            void SetNameText(string userName)
            {
                m_PlayerNameText.text = userName;
            }
        }

        void ShowWinValue()
        {
            // A score of zero counts as a win, so it shows "+0". A negative score gets no added
            // sign because ToString already writes the minus, giving "-50".
            var isWin = m_Model.recordInfo.Score >= 0;
            var addSign = isWin ? "+" : "";
            m_WinValueText.text = addSign + m_Model.recordInfo.Score.ToString();
            // A big win takes colour 0 and size 0 whatever the sign. Otherwise a score of 10 takes
            // colour 1 and a score of -10 takes colour 2. Both arrays must hold enough entries for
            // these indexes.
            var colorIndex = m_Model.recordInfo.IsBigWin ? 0 : isWin ? 1 : 2;
            m_WinValueText.color = m_WinValueColors[colorIndex];
            var sizeIndex = m_Model.recordInfo.IsBigWin ? 0 : 1;
            m_WinValueText.resizeTextMaxSize = m_WinValueSizes[sizeIndex];
        }
        
        void ShowBrowseCount()
        {
            m_BrowseCountText.transform.parent.gameObject.SetActive(false);
            m_BrowseCountText.text = m_Model.browseCount.ToString();
        }

        void ShowPraiseCount()
        {
            var isCollect = m_Model.recordType != GameRecordManageView.GameRecordType.NotCollected;
            if (isCollect)
            {
                m_PraiseCountText.transform.parent.gameObject.SetActive(true);
                m_PraiseCountText.text = m_Model.recordInfo.LikeCount.ToString();
                // Sprite 1 marks a record the user already likes; sprite 0 is used otherwise.
                m_PraiseImage.sprite = m_PraiseSprites[m_Model.recordInfo.ILoveIt ? 1 : 0];
            }
            else
            {
                m_PraiseCountText.transform.parent.gameObject.SetActive(false);
            }
        }

        public void OnClickPraise()
        {
            GA.Report(GADesigns.GameRecord_Praise);
            if (m_Model.praiseCallback != null)
            {
                // Passes the current like state, so the callback can decide whether to add or
                // remove the like.
                m_Model.praiseCallback(m_Model.recordType, m_Model.recordInfo.ILoveIt, m_Model.recordInfo);
            }
        }

        public void OnClickShare()
        {
            GA.Report(GADesigns.GameRecord_Share);
            // An uncollected record must be collected before it can be shared. The Share change is
            // reported only after collecting succeeds and the star animation ends.
            if (m_Model.recordType == GameRecordManageView.GameRecordType.NotCollected)
            {
                if (m_Model.collectCallback != null)
                {
                    // Blocks further presses while the collect request is pending. Both the
                    // success branch and the failure branch clear it again.
                    m_TopMask.SetActive(true);
                    m_Model.collectCallback(m_Model.recordInfo, (isSuccess, newRecordInfo) =>
                    {
                        if (isSuccess)
                        {
                            ShowStarFly(() =>
                            {
                                if (m_Model.changeAction != null)
                                {
                                    // The header returned by the collect callback replaces the old
                                    // one before changeAction receives the model.
                                    m_Model.recordInfo = newRecordInfo;
                                    m_Model.changeAction(m_Model.recordType, GameRecordAction.Share, m_Model);
                                }
                                m_TopMask.SetActive(false);
                            });
                        }
                        else
                        {
                            ShowExceptionTips("分享");
                            m_TopMask.SetActive(false);
                        }
                    });
                }
            }
            else
            {
                if (m_Model.changeAction != null)
                {
                    m_Model.changeAction(m_Model.recordType, GameRecordAction.Share, m_Model);
                }
            }
        }

        public void OnClickPlay()
        {
            GA.Report(GADesigns.GameRecord_Play);
            if (m_Model.replayCallback != null)
            {
                m_Model.replayCallback(m_Model.recordType, m_Model.recordInfo);
            }
        }

        public void OnClickCollect()
        {
            // Shared player records cannot be collected, so the press returns before any analytics
            // report.
            if (m_Model.recordType == GameRecordManageView.GameRecordType.PlayerShare)
            {
                return;
            }
            GA.Report(GADesigns.GameRecord_ClickCollectBtn);
            if (m_Model.collectCallback != null)
            {
                m_TopMask.SetActive(true);
                m_Model.collectCallback(m_Model.recordInfo, (isSuccess, newRecordInfo)  =>
                {
                    if (isSuccess)
                    {
                        ShowStarFly(() =>
                        {
                            if (m_Model.changeAction != null)
                            {
                                m_Model.recordInfo = newRecordInfo;
                                m_Model.changeAction(m_Model.recordType, GameRecordAction.Collect, m_Model);
                            }
                            m_TopMask.SetActive(false);
                        });
                    }
                    else
                    {
                        ShowExceptionTips("收藏");
                        m_TopMask.SetActive(false);
                    }
                });
            }
        }

        /// <summary>
        /// Seconds for the flight to the target; the appear phase uses m_ShowIconTime.
        /// </summary>
        private float m_IconFlyTime = 0.6f;
        private float m_ShowIconTime = 0.3f;

        /// <summary>
        /// Grows the star from scale 0.1 to 1 while it fades in over 0.3 s. It then holds for 0.1 s
        /// and flies to the target parent's centre over 0.6 s, shrinking to 0.7. Finally it hides
        /// the star and runs the callback, about 1.0 s after the start.
        /// </summary>
        void ShowStarFly(Action callback)
        {
            m_StarImage.gameObject.SetActive(true);
            m_StarTrans.SetParent(m_StarSourceParentTrans);
            m_StarTrans.anchoredPosition = Vector2.zero;

            m_StarTrans.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Color nowColor = m_StarImage.color;
            m_StarImage.color = new Color(nowColor.r, nowColor.g, nowColor.b, 0);

            var showScale = Vector3.one;
            m_StarTrans.DOScale(showScale, m_ShowIconTime).OnComplete(() =>
            {
                // Scaling to the scale it already has over 0.1 s works as a short pause before the
                // flight.
                m_StarTrans.DOScale(showScale, 0.1f).OnComplete(() =>
                {
                    // SetParent keeps the world position, so the flight starts where the star
                    // appeared. The anchored-position tween then moves it to zero in the new
                    // parent.
                    m_StarTrans.SetParent(m_StarTargetParentTrans);

                    // Reparenting can change localScale to keep the world size, so it is reset to
                    // one before the shrink.
                    m_StarTrans.localScale = Vector3.one;
                    // The true argument snaps the tweened position to whole units.
                    m_StarTrans.DOAnchorPos(Vector2.zero, m_IconFlyTime, true);
                    var scaleTo = new Vector3(0.7f, 0.7f, 0);
                    m_StarTrans.DOScale(scaleTo, m_IconFlyTime).OnComplete(() =>
                    {
                        m_StarImage.gameObject.SetActive(false);
                        callback?.Invoke();
                    }).SetAutoKill();
                }).SetAutoKill();
            }).SetAutoKill();
            // Runs alongside the first scale tween, so the star is fully opaque as it reaches full
            // size.
            m_StarImage.DOFade(1, m_ShowIconTime).SetAutoKill();
        }

        public void OnClickDelete()
        {
            GA.Report(GADesigns.GameRecord_ClickDeleteCollectBtn);
            if (m_Model.deleteCallback != null)
            {
                m_Model.deleteCallback(m_Model);
            }
        }

        void ShowExceptionTips(string str)
        {
            // Appends a fixed suffix to the label passed in and shows the result in a message box.
            str += "异常";
            MessageBox.ShowMessage(str);
        }


        /// <summary>
        /// Passed to changeAction to say what happened to the row. This class sends Share and
        /// Collect.
        /// </summary>
        public enum GameRecordAction
        {
            None,
            Share,
            Collect,
            Delete
        }

        /// <summary>
        /// Per-row data and callbacks supplied by the list. Any callback may be null; the view then
        /// does nothing for that press.
        /// </summary>
        public class Model
        {
            public GameRecordHeader recordInfo;
            public GameRecordManageView.GameRecordType recordType;
            public int order;
            public Action<GameRecordManageView.GameRecordType, bool, GameRecordHeader> praiseCallback;
            public Action<GameRecordManageView.GameRecordType, GameRecordHeader> replayCallback;
            /// <summary>
            /// Receives the record and a reply callback. The reply gives success plus the updated
            /// header that the row stores afterwards.
            /// </summary>
            public Action<GameRecordHeader, Action<bool, GameRecordHeader>> collectCallback;
            public Action<Model> deleteCallback;
            public Action<GameRecordManageView.GameRecordType, GameRecordAction, Model> changeAction;
            public int browseCount;
            /// <summary>
            /// When true, the selection colour replaces the alternating background.
            /// </summary>
            public bool isSelect;
            internal bool IsPlayBtnEnabled;
        }
    }
}
