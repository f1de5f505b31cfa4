/*
 * Drives the chat input panel: a ChatInputModel arriving through UpdateModel decides whether chat
 * is enabled and whether the panel can be minimized, and the panel is shown or hidden by moving
 * ViewRoot off-screen. Enter opens the panel or sends the typed text, which EndInput passes to the
 * model's OnSendChatRequest with the selected channel and target name before refocusing the field.
 * Up and down arrows cycle through a static history shared by all instances. With channel toggles
 * enabled, hovering a toggle shows a user list for that channel, and clicking a name selects the
 * channel and fills in the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Components.UIAnimation;
using GameBase;
using Components.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Components.Chat
{
    [EventQueueMessage("", "game", Channel = "chat")]
    public struct ChatInputModel
    {
        public bool enableChat;
        public bool isMinimizable;
        public Func<TChatType, IEnumerable<OnlineUserInfo>> GetUserList;
        public Action<ChatRequest> OnSendChatRequest;

        public ChatInputModel(bool enableChat, bool minimizable, Func<TChatType, IEnumerable<OnlineUserInfo>> getUserList, Action<ChatRequest> onSendChatRequest)
        {
            this.enableChat = enableChat;
            isMinimizable = minimizable;
            GetUserList = getUserList;
            OnSendChatRequest = onSendChatRequest;
        }
    }

    public class ChatInputManager : ModelingViewInTime<ChatInputModel>
    {
        /// <summary>
        /// Static, so the history and its cursor are shared by every ChatInputManager; right after
        /// StartInput the cursor equals Count, one past the newest entry.
        /// </summary>
        private class ChatInputHistory
        {
            public static int HistoryMaxSize = 30;
            static List<string> m_HistoryWords = new List<string>();
            static int m_HistoryIndex = -1;
            public static void StartInput()
            {
                m_HistoryIndex = m_HistoryWords.Count;
            }

            public static string UpdateHistoryInput(string currentText)
            {
                if (m_HistoryWords.Count == 0)
                    return string.Empty;

                // Up first stores unsaved non-empty text, then steps back cyclically; with 3
                // entries and the cursor at 3, (3+3-1)%3 = 2 selects the newest.
                if (Input.GetKeyUp(KeyCode.UpArrow))
                {
                    if (!string.IsNullOrEmpty(currentText) && !m_HistoryWords.Contains(currentText))
                        m_HistoryWords.Add(currentText);

                    m_HistoryIndex = (m_HistoryIndex + m_HistoryWords.Count - 1) % m_HistoryWords.Count;
                    return m_HistoryWords[m_HistoryIndex];
                }

                if (Input.GetKeyUp(KeyCode.DownArrow))
                {
                    // Down steps forward and wraps, so from index 2 of 3 it returns to index 0.
                    m_HistoryIndex = (m_HistoryIndex + 1) % m_HistoryWords.Count;
                    return m_HistoryWords[m_HistoryIndex];
                }

                // Empty means no arrow key was released, and the caller keeps the current text.
                return string.Empty;
            }

            public static void AddHistory(string words)
            {
                if (string.IsNullOrEmpty(words))
                    return;

                // Re-sent text is moved to the end instead of duplicated, and the oldest entries
                // are dropped so the list holds at most HistoryMaxSize after adding.
                var index = m_HistoryWords.IndexOf(words);
                if (index != -1)
                    m_HistoryWords.RemoveAt(index);

                while (m_HistoryWords.Count >= HistoryMaxSize)
                    m_HistoryWords.RemoveAt(0);

                m_HistoryWords.Add(words);
            }
        }

        public RectTransform ViewRoot;
        public Button btnOpenChatInput;
        public Button btnCloseChatInput;
        public Button btnSend;
        public InputField TextChatInput;
        public InputField TextChatTarget;

        public bool showChannelToggles;
        public Transform channelTogglesRoot;
        public Toggle ToggleRoom;
        public Toggle ToggleConsortia;
        public Toggle ToggleFriend;
        public OnlineUserList UserSelectListView;

        public UIHoverCapture ToggleRoomCapture;
        public UIHoverCapture ToggleConsortiaCapture;
        public UIHoverCapture ToggleFriendCapture;
        public UIHoverCapture UserSelectListCapture;


        [SerializeField]
        private TChatType m_selectChannel = TChatType.ctCommon;

        [SerializeField]
        private ChatInputPreProcessor inputPreProcessor;
        [SerializeField]
        private GameObject invalidViewRoot;
        public NumTipPoint m_tipPoint;

        /// <summary>
        /// Last model received; Update and the handlers read enableChat and the delegates from it,
        /// so before the first UpdateModel the default struct keeps chat disabled.
        /// </summary>
        private ChatInputModel model;
        bool IsInput = false;
        /// <summary>
        /// Channel whose user list is showing, used by OnClickName to pick the toggle to turn on.
        /// </summary>
        private TChatType m_refreshingChannel;

        private UIAnimationInOutPlaylist m_viewRootAnim;
        private UIAnimationInOutPlaylist ViewRootAnim
        {
            get { return m_viewRootAnim ?? (m_viewRootAnim = ViewRoot.GetComponent<UIAnimationInOutPlaylist>()); }
        }
        private EngineImport.PureCoroutine cHideUserSelectListView;

        protected override void UpdateModel(ChatInputModel model, ref float timeTaken)
        {
            this.model = model;

            if (model.enableChat)
            {
                // The panel stays open across updates while the user is typing, and is always open
                // when it cannot be minimized.
                var shouldOpen = IsInput || !model.isMinimizable;
                // Order matters: SetMinimizable may show the open button, then SetInputStatus
                // hides it again while input is open.
                SetMinimizable(model.isMinimizable);
                SetInputStatus(shouldOpen, false);
            }
            else
            {
                Reset();
            }
        }

        private void Reset()
        {
            // Also runs from Awake before any model arrives, where the default model is not
            // minimizable, so invalidViewRoot is shown if assigned.
            SetMinimizable(false);
            if (model.isMinimizable)
                ToggleOnOff(false, false);

            IsInput = false;
            if (invalidViewRoot != null && !model.isMinimizable)
                invalidViewRoot.SetActive(true);
        }

        private void SetInputStatus(bool isInput, bool anim)
        {
            btnOpenChatInput.gameObject.SetActive(!isInput);
            ToggleOnOff(isInput, anim);
            IsInput = isInput;
            m_tipPoint.SetEnable(!isInput);

            if (invalidViewRoot != null)
                invalidViewRoot.SetActive(false);
        }

        private void SetMinimizable(bool isMinimizable)
        {
            btnCloseChatInput.gameObject.SetActive(isMinimizable);
            btnOpenChatInput.gameObject.SetActive(isMinimizable);
        }

        private void ToggleOnOff(bool isOn, bool anim)
        {
            // Hides by shifting ViewRoot 1000 units right instead of deactivating it.
            int x = !isOn ? 1000 : 0;
            ViewRoot.anchoredPosition = new Vector2(x, 0);
        }

        void Awake()
        {
            Reset();

            btnOpenChatInput.onClick.AddListener(OnBtnOpenChatClick);
            btnCloseChatInput.onClick.AddListener(OnBtnCloseChatClick);
            btnSend.onClick.AddListener(OnBtnSendClick);

            // Without channel toggles the toggle and hover listeners are never added and
            // cHideUserSelectListView stays null, so the hover handlers rely on the path below.
            if (!showChannelToggles)
            {
                if (channelTogglesRoot != null)
                    channelTogglesRoot.gameObject.SetActive(false);
                return;
            }
            
            ToggleRoom.onValueChanged.AddListener(OnToggleLocalSelected);
            ToggleFriend.onValueChanged.AddListener(OnToggleFriendSelected);
            ToggleConsortia.onValueChanged.AddListener(OnToggleConsortiaSelected);
            UserSelectListView.onClick = OnClickName;
            ToggleRoomCapture.EnterEvent.AddListener(OnPointerEnterChannelRoom);
            ToggleRoomCapture.LeaveEvent.AddListener(OnPointerExitChannel);
            ToggleFriendCapture.EnterEvent.AddListener(OnPointerEnterChannelFriend);
            ToggleFriendCapture.LeaveEvent.AddListener(OnPointerExitChannel);
            ToggleConsortiaCapture.EnterEvent.AddListener(OnPointerEnterChannelConsortia);
            ToggleConsortiaCapture.LeaveEvent.AddListener(OnPointerExitChannel);
            UserSelectListCapture.EnterEvent.AddListener(OnPointerEnterUserView);
            UserSelectListCapture.LeaveEvent.AddListener(OnPointerExitChannel);

            cHideUserSelectListView = new EngineImport.PureCoroutine(this);
        }

        void Update()
        {
            if (!model.enableChat)
                return;

            // Enter sends when the panel is open and opens it otherwise; with an empty field the
            // send does nothing and the panel stays open.
            if (Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return))
            {
                if (IsInput)
                    EndInput();
                else
                    OnBtnOpenChatClick();
            }

            if (IsInput)
            {
                // History navigation applies only while typing; an empty result leaves the field
                // unchanged.
                var historyWord = ChatInputHistory.UpdateHistoryInput(TextChatInput.text);
                if (!string.IsNullOrEmpty(historyWord))
                    TextChatInput.text = historyWord;
            }
        }

        void EndInput()
        {
            var chatInputStr = TextChatInput.text;
            if (string.IsNullOrEmpty(chatInputStr))
                return;

            // The raw text goes into history, while the optional pre-processor only changes the
            // outgoing copy.
            ChatInputHistory.AddHistory(chatInputStr);

            TextChatInput.text = string.Empty;
            string targetUser = string.Empty;
            // Without a target field the request goes out with an empty ToUser.
            if (TextChatTarget != null)
            {
                targetUser = TextChatTarget.text;
            }

            // OnSendChatRequest must be set whenever chat is enabled, since it is invoked without
            // a null check.
            model.OnSendChatRequest(new ChatRequest
            {
                ToUser = targetUser,
                Content = inputPreProcessor != null
                    ? inputPreProcessor.Process(chatInputStr)
                    : chatInputStr,
                Type = m_selectChannel,
            });
            // Clears and refocuses the field and resets the history cursor, so the next Up starts
            // at the newest entry.
            StartInput();
        }

        private void StartInput()
        {
            TextChatInput.text = string.Empty;
            TextChatInput.ActivateInputField();
            TextChatInput.Select();
            ChatInputHistory.StartInput();
        }

        public void OnInputValueChanged(string value)
        {
        }

        public void OnBtnOpenChatClick()
        {
            // Opens the panel, focuses the field, plays the toggle-on sound and passes true to
            // GAImportRoom.RoomChatNew; closing mirrors this with false.
            SetInputStatus(true, true);
            StartInput();
            ChatAudioSourceMgr.FindInstance.PlayToggleOn();
            GAImportRoom.RoomChatNew(true);
        }

        public void OnBtnCloseChatClick()
        {
            SetInputStatus(false, true);
            ChatAudioSourceMgr.FindInstance.PlayToggleOff();
            GAImportRoom.RoomChatNew(false);
        }

        public void OnBtnSendClick()
        {
            EndInput();
            GAImportRoom.RoomChatSend(Common.AppController.GameSign);
        }

        public void OnToggleLocalSelected(bool status)
        {
            // The status argument is ignored, so the channel follows whichever toggle raised the
            // event last, and any chosen target name is cleared.
            m_selectChannel = TChatType.ctCommon;
            ReadyForInput("");
        }

        public void OnToggleConsortiaSelected(bool status)
        {
            m_selectChannel = TChatType.ctConsortia;
            ReadyForInput("");
        }

        public void OnToggleFriendSelected(bool status)
        {
            m_selectChannel = TChatType.ctFriend;
            ReadyForInput("");
        }

        public void OnPointerEnterChannelRoom()
        {
            // Stopping the pending hide keeps the list open while the pointer moves between a
            // toggle and the list.
            cHideUserSelectListView.Stop.Invoke();
            RequireShowUserSelectView(TChatType.ctCommon);
        }

        public void OnPointerEnterChannelConsortia()
        {
            cHideUserSelectListView.Stop.Invoke();
            RequireShowUserSelectView(TChatType.ctConsortia);
        }

        public void OnPointerEnterChannelFriend()
        {
            cHideUserSelectListView.Stop.Invoke();
            RequireShowUserSelectView(TChatType.ctFriend);
        }

        public void OnPointerEnterUserView()
        {
            cHideUserSelectListView.Stop.Invoke();
        }

        public void OnPointerExitChannel()
        {
            // Every exit starts a 0.3 second delayed hide, which entering a toggle or the list
            // cancels.
            cHideUserSelectListView.Start.Invoke(delayToHide());
        }

        IEnumerator delayToHide()
        {
            yield return new WaitForSeconds(.3f);
            UserSelectListView.gameObject.SetActive(false);
        }

        public void RequireShowUserSelectView(TChatType channel)
        {
            UserSelectListView.gameObject.SetActive(true);
            // Recorded so a later name click turns on this channel's toggle.
            m_refreshingChannel = channel;
            var userList = model.GetUserList(channel);
            UserSelectListView.Reset(userList);
            
            var toggle = getToggleByChannel(channel);
            if (toggle != null)
            {
                // Only y is copied, aligning the list with the hovered toggle while keeping its x.
                var pos = UserSelectListView.transform.position;
                pos.y = toggle.transform.position.y;
                UserSelectListView.transform.position = pos;
            }
        }

        private Toggle getToggleByChannel(TChatType channel)
        {
            if (channel == TChatType.ctCommon) return ToggleRoom;
            if (channel == TChatType.ctConsortia) return ToggleConsortia;
            if (channel == TChatType.ctFriend) return ToggleFriend;

            return null;
        }

        public void OnClickName(string name)
        {
            UserSelectListView.gameObject.SetActive(false);
            // Turning the toggle on fires its handler, which clears the target; ReadyForInput runs
            // after that so the clicked name survives.
            getToggleByChannel(m_refreshingChannel).isOn = true;
            ReadyForInput(name);
        }

        private void ReadyForInput(string name)
        {
            TextChatTarget.text = name;
            TextChatInput.Select();
        }

        public void SetChannelAvailable(TChatType channel, bool available)
        {
            // Only the three toggle channels can be hidden; other channels are ignored.
            var toggle = getToggleByChannel(channel);
            if (toggle != null)
            {
                toggle.gameObject.SetActive(available);
            }
        }
    }
}
