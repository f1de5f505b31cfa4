/*
 * Drives a balance screen that plays, one after another, a camera shot and an info panel for each
 * player flagged as a big win, then calls the model's finish callback. UpdateModel is the entry
 * point: hiding resets everything, while showing hides the main UI canvas and the UI camera, wires
 * the continue button to the finish callback and restarts the PlayBigWin coroutine. PlayBigWin
 * uses each index of balanceInfos to read playerInfos as well, so the two arrays must line up.
 * Reset turns the canvas and UI camera back on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using Components.Attributes;
using Components.Cam;
using Components.PlayerInfo;
using Components.UI;
using Components.WinBalance3D;
using Common;
using Common.GameModel;
using System.Collections.Generic;
using Components.UIAnimation;
using UnityEngine.UI;
using GameBase;
using Cheers;

namespace Components.Balance
{
    [Serializable]
    [EventQueueMessage("", "game.balance.view")]
    public class BalanceFirstModel 
    {
        public bool isShow;
        public PlayerInfoModel[] playerInfos;
        public PlayerBalance[] balanceInfos;
        /// <summary>
        /// Invoked both by the continue button and at the end of playback, without a null check, so
        /// it must be set whenever isShow is true.
        /// </summary>
        public Action finishCallback;
        public Action onShow;
    }

    [Serializable]
    public class PlayerBalance
    {
        public bool isBigWin;
        public bool isWinner;
        public PlayerModel playerModel;
    }

    public class BalanceFirst : ModelingViewInTime<BalanceFirstModel>
    {
        [SerializeField] private EpicCamera epicCamera;
        [SerializeField] private PlayerPanelView winnerInfo;
        [SerializeField] private PlayerBalanceInfoView playerBalanceView;
        [SerializeField] private Button btnContinue;
        [SerializeField] private GameObject mainUICanvas;
        [SerializeField] private float playerBalanceViewStartTime = 1.5f;
        [SerializeField] private float playerBalanceViewResetTime = 0.2f;
        [SerializeField] private float lastKeepTime = 1f;
        [SerializeField] [AllowNone] private GameObject pokerLight;

        protected override void UpdateModel(BalanceFirstModel model, ref float timeTaken)
        {

            gameObject.SetActive(model.isShow);
            if (pokerLight != null)
            {
                pokerLight.SetActive(model.isShow);
            }

            if (!model.isShow)
            {
                Reset();
                return;
            }

            model.onShow?.Invoke();

            mainUICanvas.SetActive(false);
            CameraManager.FindInstance.UICamera.enabled = false;

            // Clearing first keeps exactly one listener, bound to the current model, across
            // repeated shows.
            btnContinue.onClick.RemoveAllListeners();
            btnContinue.onClick.AddListener(() =>
            {
                model.finishCallback();
            });

            // Stopping earlier coroutines first keeps two playbacks from driving the same views at
            // once.
            StopAllCoroutines();
            StartCoroutine(PlayBigWin(model));
        }

        private void Awake()
        {
            Reset();
        }

        [ClickMe]
        private void Reset()
        {
            StopAllCoroutines();
            ResetPlayerBigWinView();
            epicCamera.ResetShot();
            mainUICanvas.SetActive(true);
            CameraManager.FindInstance.UICamera.enabled = true;
        }

        private void ResetPlayerBigWinView()
        {
            winnerInfo.GetComponent<UIAnimationInOutPlaylist>().PlayOut();
            playerBalanceView.Reset();
        }

        IEnumerator PlayBigWin(BalanceFirstModel model)
        {
            // Counting up front tells the loop which big win is the last, e.g. flags [true, false,
            // true] give bigWinCount 2: the view is reset after the first one and stays up after
            // the second.
            int bigWinCount = model.balanceInfos.Count(x => x.isBigWin);
            int showCount = 0;
            for (int i = 0; i < model.balanceInfos.Length; i++)
            {
                if (model.balanceInfos[i].isBigWin)
                {
                    showCount++;
                    yield return StartCoroutine(PlayPlayerBigWin(model.playerInfos[i], model.balanceInfos[i]));
                    if(showCount != bigWinCount)
                    {
                        ResetPlayerBigWinView();
                        yield return new WaitForSeconds(playerBalanceViewResetTime);
                    }
                }
            }

            // Also runs when no entry is a big win, so the callback still fires after
            // lastKeepTime.
            yield return new WaitForSeconds(lastKeepTime);
            model.finishCallback();
        }

        IEnumerator PlayPlayerBigWin(PlayerInfoModel playerInfo, PlayerBalance balanceInfo)
        {
            // The camera shot is started but not awaited; the panel appears after
            // playerBalanceViewStartTime while the shot keeps playing.
            StartCoroutine(epicCamera.PlayEpicShot(playerInfo.seat));
            yield return new WaitForSeconds(playerBalanceViewStartTime);

            winnerInfo.Show(balanceInfo.playerModel);
            PlayEpicVictory((int)playerInfo.seat);
            winnerInfo.GetComponent<UIAnimationInOutPlaylist>().PlayIn();
            yield return StartCoroutine(playerBalanceView.Show(balanceInfo, playerInfo));
        }

        /// <summary>
        /// 史诗胜利
        /// </summary>
        /// <param name="winSeatType"></param>
        private void PlayEpicVictory(int winSeatType)
        {
            // The seat value serves as an index into the avatar list; an empty slot or an invalid
            // avatar gets no victory animation.
            var playerAvatar = RoomPlayerAvatar.GetInstance().Avatars[winSeatType];
            if (playerAvatar != null && playerAvatar.isValid)
            {
                playerAvatar.PlayGeneralVictory(true , true);
            }
        }
    }
}
