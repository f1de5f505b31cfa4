/*
 * Shows the replay screen for one record and wires its controls to the GameRecordPlayer.
 * UpdateView shows or hides the screen and, given a record, calls PlayRecord. PlayRecord loads the
 * record into the player, resets the controls through Init, and joins the game server with the
 * record's settings so the table scene can load. Update mirrors the player's progress onto the
 * slider and time label. The buttons pause, resume, replay, change speed, like and exit, and five
 * quick taps open a debug view.
 */
using System;
using System.Threading.Tasks;
using Components.DataCenter;
using Components.Topic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Components.GameRecord
{
    /// <summary>
    /// 用于播放牌局的情景
    /// </summary>
    public class GameRecordPlayerView : ModelingView<GameRecordPlayerView.Model>
    {
        [SerializeField] GameRecordPlayer m_player;

        [SerializeField] Text txtDateTime;
        [SerializeField] GameObject contentRoot;
        [SerializeField] Slider sliderProgress;
        [SerializeField] Text txtTimePosition, txtTimeLength;
        [SerializeField] RectTransform controlViewRoot;
        [SerializeField] Button btnPlay, btnPause;
        [SerializeField] Toggle toggleSpeedOne, toggleSpeedTwo, toggleSpeedFour;
        [SerializeField] Button btnExit;
        [SerializeField] float controlViewMinHeight = 20f;
        [SerializeField] bool playHistory = true;

        [Header("点赞相关")]
        [SerializeField] Toggle toggleLike = default;
        [SerializeField] Text txtLikeCount = default;
        [SerializeField] bool isControlViewVisible;
        private const string historyHeader = "<sg_Pai_Pu>";

        [Header("调试相关")]
        [SerializeField] Image imgCover;
        [SerializeField] GameRecordDebugView debugView;

        /// <summary>
        /// Resets the controls for the record now in the player, so SetRecord must run first.
        /// </summary>
        private void Init()
        {
            // OnLikeClick ignores calls while this is set, so the like toggle can be set below
            // without counting as a click.
            isIniting = true;

            //初始化UI
            txtTimeLength.text = FormatSeconds(m_player.TimeLengthSeconds);
            txtTimePosition.text = "00:00";
            txtDateTime.text = m_player.Record.Header.SaveTime.ToString("yy.MM.dd HH:mm");
            sliderProgress.value = 0f;
            SetPlayBtnStatus(true);
            SetSpeedBtnStatus(1);
            //点赞
            var isServRecord = !string.IsNullOrEmpty(m_player.Record.Header.ID);
            // Only records with an ID show the like toggle and count.
            toggleLike.gameObject.SetActive(isServRecord);
            if (isServRecord)
            {
                txtLikeCount.text = m_player.Record.Header.LikeCount.ToString();
                toggleLike.isOn = m_player.Record.Header.ILoveIt;
            }

            //灌水
            ToggleDebug(false);
            imgCover.enabled = true;

            //完成牌局反馈
            isIniting = false;
            recordFinished = false;
            // EndRecord runs when an EndRecordTopic is published, and it disposes this
            // subscription.
            endRecordDisposable = App.Topics.Subscribe<EndRecordTopic>(EndRecord);
        }

        public override Task UpdateView(GameRecordPlayerView.Model model)
        {
            this.gameObject.SetActive(model.IsShow);
            if (model.IsShow && model.Record != null)
            {
                _reopenManageViewWhenExit = model.ReopenManageViewWhenExit;
                PlayRecord(model.Record);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// 播放完成
        /// </summary>
        private void EndRecord()
        {
            // Marks the replay as finished, so the next Continue replays from the start.
            recordFinished = true;
            if (!isControlViewVisible) ShowCtrlView();
            m_player.Running = false;
            SetPlayBtnStatus(false);
            endRecordDisposable?.Dispose();
        }

        private void ToggleDebug(bool isDebug)
        {
            debugView.gameObject.SetActive(isDebug);
        }

        private void SetPlayBtnStatus(bool isPlaying)
        {
            btnPlay.gameObject.SetActive(!isPlaying);
            btnPause.gameObject.SetActive(isPlaying);
        }

        private void SetSpeedBtnStatus(float speed)
        {
            // Speeds below 1.5 select the 1x toggle, below 3 the 2x one, and anything else 4x; for
            // example, 2 selects 2x.
            if (speed < 1.5f)
            {
                toggleSpeedOne.isOn = true;
            }
            else if (speed < 3f)
            {
                toggleSpeedTwo.isOn = true;
            }
            else
            {
                toggleSpeedFour.isOn = true;
            }
        }

        private string FormatSeconds(float seconds)
        {
            // Shows minutes and seconds, for example 75 s gives 01:15.
            var span = TimeSpan.FromSeconds(seconds);
            return $"{span.Minutes:D2}:{span.Seconds:D2}";
        }

        private void Update()
        {
            if (!m_player.Running) return;
            //更新进度
            sliderProgress.value = m_player.Progress;
            // Position is length times progress, for example 30 s at 0.5 shows 00:15.
            txtTimePosition.text = FormatSeconds(m_player.TimeLengthSeconds * m_player.Progress);
        }

        public void OnSpeedClick(float speed)
        {
            m_player.Speed = speed;
            GA.Report(GADesigns.GameRecord_SetReplaySpeed, speed);
        }

        public void OnLikeClick(bool like)
        {
            if (isIniting) return;
            // The count is changed from the displayed number at once, and the toggle stays locked
            // until the animation ends.
            txtLikeCount.text = (int.Parse(txtLikeCount.text) + (like ? 1 : -1)).ToString();
            toggleLike.interactable = false;
            playLikeAnim(like).AppendCallback(() => toggleLike.interactable = true);
            var id = m_player.Record.Header.ID;
            if (string.IsNullOrEmpty(id))//本地录像不需要
            {
                return;
            }

            Func<string, IObservable<bool>> func = null;
            //发送服务器
            if (like)
            {
                func = Home.GameRecordComm.LikeRecord;
            }
            else
            {
                func = Home.GameRecordComm.UnlikeRecord;
            }
            Common.AppController.Instance.getUserLoginInfo();
            // The request result is ignored; the displayed count is not corrected from it.
            func(id).Subscribe((ret) =>
            {
            });
            GA.Report(like ? GADesigns.GameRecord_ClickLike : GADesigns.GameRecord_ClickUnLike);
        }

        /// <summary>
        /// Animates a clone of the like graphic at the same spot. It jumps 50 left and 80 up while
        /// turning to 30 degrees (150 for unlike) over 0.3 s, waits 0.1 s, then fades while scaling
        /// to 3 over 0.2 s and is destroyed, 0.6 s in all. The returned sequence lets the caller
        /// add steps.
        /// </summary>
        private Sequence playLikeAnim(bool like)
        {
            var img = Instantiate(toggleLike.graphic);
            img.transform.SetParent(toggleLike.graphic.transform.parent);
            img.rectTransform.anchorMin = img.rectTransform.anchorMax = Vector2.one * 0.5f;
            img.rectTransform.sizeDelta = toggleLike.graphic.rectTransform.rect.size;
            img.transform.position = toggleLike.graphic.transform.position;
            img.rectTransform.localScale = Vector3.one;
            var s = DOTween.Sequence();
            var duration = 0.3f;
            s.Append(img.rectTransform.DOJumpAnchorPos((img.rectTransform.anchoredPosition - new Vector2(50, -80)), 10, 1, duration))
             .Join(img.transform.DOLocalRotate(new Vector3(0, 0, like ? 30 : 150), duration));
            s.AppendInterval(0.1f);
            duration = 0.2f;
            s.Append(img.DOFade(0, duration))
            .Join(img.rectTransform.DOScale(3, duration))
            .AppendCallback(() => Destroy(img.gameObject));
            return s;
        }

        #region event from btns

        /// <summary>
        /// Sets timeScale to 0, freezing scaled-time animations, and stops the player's clock.
        /// </summary>
        [Cheers.ClickMe]
        public void Pause()
        {
            //暂停动效
            Time.timeScale = 0;
            m_player.Running = false;
            SetPlayBtnStatus(false);
            GA.Report(GADesigns.GameRecord_PauseReplay);
        }

        /// <summary>
        /// Resumes at the player's speed, restoring the timeScale that Pause set to 0. After the
        /// replay has ended, it replays from the start instead.
        /// </summary>
        [Cheers.ClickMe]
        public void Continue()
        {
            if (recordFinished)
            {
                PlayAgain();
                return;
            }

            //动效播放
            Time.timeScale = m_player.Speed;
            m_player.Running = true;
            SetPlayBtnStatus(true);
            GA.Report(GADesigns.GameRecord_ContinueReplay);
        }

        private void PlayAgain()
        {
            PlayRecord(m_player.Record);
            GA.Report(GADesigns.GameRecord_PlayAgain);
        }

        [Cheers.ClickMe]
        public void Exit()
        {
            // Setting Speed to 1 also restores Time.timeScale, which Pause may have left at 0.
            m_player.Speed = 1;
            m_player.Running = false;

            Common.AppController.Instance.ExitHallToHome();
            this.gameObject.SetActive(false);
            App.database.CurrentGameStatus = GameStatus.Idle;
            GA.Report(GADesigns.GameRecord_ExitReplay, m_player.Progress);

            // Listeners get the flag the model passed when this replay was opened.
            App.Topics.Publish(new ExitFromRecordSceneTopic() { ReopenManageView = _reopenManageViewWhenExit });

            debugView.Terminate();
        }


        public void ToggleCtrlView()
        {
            if (isControlViewVisible)
            {
                HideCtrlView();
            }
            else
            {
                ShowCtrlView();
            }
            GA.Report(GADesigns.GameRecord_ClickScreen);
        }

        private void ShowCtrlView()
        {
            controlViewRoot.anchoredPosition = new Vector2(controlViewRoot.anchoredPosition.x, 0);
            isControlViewVisible = true;
        }

        private void HideCtrlView()
        {
            // Slides the bar down so only controlViewMinHeight shows; for example, height 120 and
            // minimum 20 put it at y -100.
            controlViewRoot.anchoredPosition = new Vector2(controlViewRoot.anchoredPosition.x, -controlViewRoot.sizeDelta.y + controlViewMinHeight);
            isControlViewVisible = false;
        }
        #endregion


        private bool isIniting = false;
        private bool recordFinished = false;
        private bool _reopenManageViewWhenExit;
        private IDisposable endRecordDisposable;


        /// <summary>
        /// 播放牌局
        /// </summary>
        /// <param name="record"></param>
        public void PlayRecord(GameRecord record)
        {
            // SetRecord must come before Init, which reads the record's length and header.
            m_player.SetRecord(record);
            // With playHistory on, historyHeader messages are ignored and not pushed to the table;
            // with it off they are pushed.
            if (!playHistory)
            {
                m_player.IgnoreHeaders.Remove(historyHeader);
            }
            else
            {
                m_player.IgnoreHeaders.Add(historyHeader);
            }
            Init();

            // Exit stays disabled until the next room scene load finishes. The subscription ends
            // after one event or when this view is destroyed.
            btnExit.interactable = false;
            SceneLoader.Instance.OnSceneLoadFinish.Where(s => s == SceneType.RoomScene).Take(1)
            .Subscribe((s) => btnExit.interactable = true).AddTo(this);
            // Joins the record's game server with its server name, multiple and field data, in
            // chip money type.
            Common.AppController.Instance.JoinGameServer(record.Header.GameSign, new GameBase.TGameServerBase()
            {
                m_ServerName = record.Header.ServerName,
                m_Multiple = (ulong)record.Header.Multiply,
                m_MoneyType = GameBase.TMoneyType.mtChip,
                rawData = record.Field
            }, record.Header.RoomType, true);
        }



        /// <summary>
        /// 打开灌水模式
        /// </summary>
        private void OpenDebug()
        {
            debugView.Init(m_player.Record, m_player);
            ToggleDebug(true);
            GA.Report(GADesigns.GameRecord_OpenDebugMode);
        }

        private int _click_debug_count;
        private float _last_click_debug_time;
        public void ClickDebug()
        {
            // A streak starts on a click more than 1 s after the streak's first click, and only
            // that first click sets the time. The fifth click within that second opens the debug
            // view, for example clicks at 0, 0.2, 0.4, 0.6 and 0.8 s. Later clicks in the same
            // second open it again.
            if (Time.unscaledTime - _last_click_debug_time < 1f)
            {
                _click_debug_count++;
                //decide
                if (_click_debug_count > 4)
                {
                    OpenDebug();
                }
            }
            else
            {
                //first click or too late
                _last_click_debug_time = Time.unscaledTime;
                _click_debug_count = 1;
            }
        }

        /// <summary>
        /// Input to UpdateView: whether to show, the record to play, and the flag passed on at
        /// exit.
        /// </summary>
        public class Model
        {
            public bool IsShow;
            public GameRecord Record;
            public bool ReopenManageViewWhenExit;
        }
    }
}
