using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Cheers;
using GameBase;

namespace Components.Chat
{
    /// <summary>
    /// Renders chat messages for the configured channels. Consecutive messages from the same sender
    /// within combineMaxDurationSec are merged into one bubble.
    /// </summary>
    public class ChatList : ModelingViewInTime<ChatListModel>
    {
        static Dictionary<ChatContentType, Action<ChatContentBase>> m_chatItemClickFuncMap = new Dictionary<ChatContentType, Action<ChatContentBase>>{
            { ChatContentType.GameRecordShare, onReplayShareItemClick },
        };

        [SerializeField] ScrollRect ItemScrollView;
        [SerializeField] ChatItemView chatItemPrefab;
        [SerializeField] float ScrollTime = 0.5f;
        [SerializeField] float combineMaxDurationSec = 120;
        [SerializeField] TChatType[] showChannels = { TChatType.ctConsortia };

        ChatItemView m_lastItem;
        Coroutine m_scrollTask;
        const float durationSec = 0.03f;
        /// <summary>
        /// 0.5 s ScrollTime at 0.03 s per step gives CeilToInt(16.67) = 17 scroll steps.
        /// </summary>
        WaitForSeconds duration = new WaitForSeconds(durationSec);

        protected override void UpdateModel(ChatListModel model, ref float timeTaken)
        {
            // A reset model only clears the list; any messages it carries are ignored.
            if (model.Reset)
            {
                Clear();
                return;
            }
            foreach (var msg in model.MessageList)
            {
                NewChat(msg);
            }
            ScrollToBottom(!model.IsHistory);
            // Sound plays only for live messages from someone else, and never inside the room
            // scene.
            var hasOther = model.MessageList.Any(m => !string.Equals(m.SelfName, m.FromUser));
            if (!model.IsHistory && hasOther && SceneLoader.Instance.NowSceneName != SceneType.RoomScene)
            {
                var chatAudioSource = SingletonSceneMonoBehaviour<ChatAudioSourceMgr>.FindInstance;
                chatAudioSource.PlayNewMessage();
            }
        }

        void ScrollToBottom(bool anim)
        {
            // Coroutines cannot start on an inactive object, so the position is set directly.
            if (!gameObject.activeInHierarchy)
            {
                ItemScrollView.verticalNormalizedPosition = 0;
                return;
            }
            if (m_scrollTask != null)
            {
                StopCoroutine(m_scrollTask);
            }
            if (!anim)
            {
                // This coroutine is not stored in m_scrollTask, so a later call cannot stop it.
                StartCoroutine(ScrollToNoAnim(0));
                return;
            }
            m_scrollTask = StartCoroutine(DoScrollToBottom());
        }

        void Clear()
        {
            ItemScrollView.content.DestroyChildren();
        }


        void NewChat(TChatType chatType, string fromUser, string toUser, string content, string selfName)
        {
            NewChat(new ChatMessage
            {
                Type = chatType,
                FromUser = fromUser,
                ToUser = toUser,
                Content = content,
                SelfName = selfName,
            });
        }

        void NewChat(ChatMessage msg)
        {
            // Messages outside showChannels are dropped before any view is built.
            if (!showChannels.Contains(msg.Type))
            {
                return;
            }
            if (ChatFormatter.Current != null)
            {
                var item = ChatFormatter.Current.ParseChat(msg.Type, msg.FromUser, msg.ToUser, msg.Content);
                if (item == null)
                {
                    return;
                }
                if (CanCombine(msg.Type, msg.FromUser))
                {
                    m_lastItem.AddContent(item.gameObject);
                }
                else if (msg.Type == TChatType.ctSystem || String.IsNullOrEmpty(msg.FromUser))
                {
                    m_lastItem = null;
                    item.transform.parent = ItemScrollView.content;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    item.transform.localRotation = Quaternion.identity;
                }
                else
                {
                    m_lastItem = Instantiate(chatItemPrefab);
                    m_lastItem.gameObject.SetActive(true);
                    m_lastItem.transform.parent = ItemScrollView.content;
                    m_lastItem.transform.localPosition = Vector3.zero;
                    // Self detection ignores case, unlike CanCombine's exact name match.
                    m_lastItem.Set(msg.FromUser, item.gameObject, msg.FromUser.strIsEqualIgnoreCase(msg.SelfName));
                    m_lastItem.transform.localScale = chatItemPrefab.transform.localScale;
                    m_lastItem.transform.localRotation = chatItemPrefab.transform.localRotation;
                }
                item.onClick = onChatItemClick;
            }
            else
            {
                DebugWrapper.LogErrorFormat("#Chat#no ChatFormatter found, received chat can not showing!");
            }
        }

        /// <summary>
        /// Merging needs a previous bubble less than combineMaxDurationSec old (default 120 s), a
        /// non-system type and an exactly equal name.
        /// </summary>
        bool CanCombine(TChatType chatType, string fromName)
        {
            if (m_lastItem != null)
            {
                var due = DateTime.Now - m_lastItem.UpdateTime;
                if (due.TotalSeconds < combineMaxDurationSec && chatType != TChatType.ctSystem)
                {
                    return string.Equals(fromName, m_lastItem.UserName);
                }
            }
            return false;
        }

        void onChatItemClick(ChatContentBase item)
        {
            Action<ChatContentBase> fn;
            if (m_chatItemClickFuncMap.TryGetValue(item.Type, out fn))
            {
                fn(item);
            }
        }

        static void onReplayShareItemClick(ChatContentBase item)
        {
            var id = item.GetProp("id");
        }

        /// <summary>
        /// Waits one frame so layout includes new items, then moves in equal steps from the current
        /// position to 0. Example: from 0.34 with 17 steps, each step is 0.02.
        /// </summary>
        IEnumerator DoScrollToBottom()
        {
            yield return null;
            int times = Mathf.CeilToInt(ScrollTime / durationSec);
            var step = ItemScrollView.verticalNormalizedPosition / times;
            for (int i = 0; i < times; i++)
            {
                ItemScrollView.verticalNormalizedPosition -= step;
                yield return duration;
            }
            m_scrollTask = null;
        }

        /// <summary>
        /// Deferred one frame so the content size reflects items added this frame.
        /// </summary>
        IEnumerator ScrollToNoAnim(float position)
        {
            yield return null;
            ItemScrollView.verticalNormalizedPosition = position;

        }

        [ClickMe("Test Chat")]
        public void Test()
        {
            NewChat(TChatType.ctSystem, string.Empty, string.Empty, "欢迎！", "李二丫");
            NewChat(TChatType.ctCommon, "王二蛋", string.Empty, "你好，交个朋友吧！", "李二丫");
            NewChat(TChatType.ctCommon, "李二丫", "李二丫", "我有一头小毛驴我从来也不骑，有一天我高高兴兴骑着去赶集…………不好意思发错人了。。。", "李二丫");

            var props = new Dictionary<string, string>
            {
                { "id", "111111" }
            };
            var share = ChatFormatter.Current.Build(ChatContentType.GameRecordShare, props, "我分享了一个精彩牌局，快来围观吧", "http://www.gamesite.example");
            NewChat(TChatType.ctConsortia, "陈二妞", string.Empty, share, "李二丫");

            string url = "http://img3.guangsuss.com/b24003840abced7b651cbd9707725574";
            var img = buildImageMsg(url);
            NewChat(TChatType.ctConsortia, "赵二狗", "陈二妞", img, "李二丫");

            url = "http://puui.qpic.cn/qqvideo_ori/0/c0501y0rd93_496_280/0";
            img = buildImageMsg(url);
            NewChat(TChatType.ctConsortia, "陈二妞", "赵二狗", img, "李二丫");
        }

        string buildImageMsg(string url)
        {
            var props = new Dictionary<string, string>
            {
                { "url", url }
            };
            return ChatFormatter.Current.Build(ChatContentType.Image, props, "不支持的消息类型，请下载手机客户端查看", "http://www.gamesite.example");
        }
    }
}
