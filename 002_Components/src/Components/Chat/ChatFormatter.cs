/*
 * Turns incoming chat messages into display objects and builds the tagged markup that carries a
 * message's content type. ParseChat reads the type tag and its properties with TryParseType, picks
 * a prefab by type (or the system-event prefab when there is no sender), instantiates it, and
 * hands it text composed by Chat or Trash together with the properties. Build does the reverse,
 * wrapping content in the same tag format, optionally inside an anchor tag. Channel labels and
 * colors come from inspector settings, and Current exposes the most recently awakened instance.
 */
using System;
using System.Collections.Generic;
using Components.Attributes;
using GameBase;
using Generic;
using UnityEngine;

namespace Components.Chat
{
    public class ChatFormatter : MonoBehaviour
    {
        public static ChatFormatter Current
        {
            get;
            private set;
        }

        [SerializeField]
        private Color userNameColor;
        [SerializeField]
        private Color linkColor;

        [SerializeField]
        private bool showChannel;
        [SerializeField]
        private bool showHeader;
        [SerializeField]
        private bool applyChannelColor;

        [Header("各个频道文字颜色")]
        [SerializeField]
        private ChannelColor[] channelColor;

        [Header("配置聊天列表支持的格式，每种格式需要定义一个唯一的type值。")]
        [SerializeField]
        private ChatContentBase[] ItemPrefabs;

        [AllowNone]
        [Header("当本地配置不支持聊天格式时默认使用的显示格式")]
        [SerializeField]
        private ChatContentBase DefaultItemPrefab;

        [AllowNone]
        [Header("系统消息的显示格式")]
        [SerializeField]
        private ChatContentBase SystemEventItemPrefab;

        /// <summary>
        /// Placeholders shared by the chat formats: {0} channel label, {1} sender, {2} content, {3}
        /// receiver; a format may skip any of them.
        /// </summary>
        private const string csFormatChannel = "[{0}]";
        private const string csFormatChatNoSender = "{0}{2}";
        private const string csFormatChatNormal = "{0}{1}说：{2}";
        private const string csFormatChatWithReceiver = "{0}{1}对{3}说：{2}";
        private const string csFormatChatToSelf = "{0}{1}自言自语道：{2}";
        private const string csFormatChatTrash = "{0}{1}喊道：{2}";
        private const string csFormatColor = "<color={0}>{1}</color>";

        /// <summary>
        /// Verbatim string, so after formatting it reads {\\key=value}content{//}, with escaped
        /// braces and two literal backslashes.
        /// </summary>
        private const string csChatFormat = @"{{\\{0}={1}}}{2}{{//}}";
        private const string csChatType = "type";
        private const string csChatUrl = "anchor";

        /// <summary>
        /// Separators inside the type tag value, laid out as type?key1=value1&amp;key2=value2.
        /// </summary>
        private const char csPropKvSplit = '=';
        private const char csPropItemSplit = '&';
        private const char csTypePropSplit = '?';

        private void Awake()
        {
            Current = this;
        }

        /// <summary>
        /// 解析聊天句子
        /// </summary>
        public ChatContentBase ParseChat(TChatType chatType, string fromName, string toName, string content)
        {
            ChatContentType contentType;
            Dictionary<string, string> properties;
            // The bool result is not checked; when the content has no type tag, contentType stays
            // Text and properties stay null.
            TryParseType(content, out contentType, out properties);

            // The type is read from the raw content, while the displayed text is what
            // TGameChat.FilterFormat returns for it.
            var formattedText = TGameChat.FilterFormat(content);

            // An empty sender marks a system event and overrides the parsed type; either prefab
            // may be unassigned, which ends in the error log and a null return.
            var contentPrefab = string.IsNullOrEmpty(fromName) ? SystemEventItemPrefab : FindContentPrefabByType(contentType);
            if (contentPrefab == null)
            {
                DebugWrapper.LogErrorFormat("#ChatFormatter#No Content Prefab Found For Type: {0}", contentType);
                return null;
            }

            // The caller receives a new instance; it is activated explicitly so prefabs stored
            // inactive still show.
            var newChatGo = Instantiate(contentPrefab);
            newChatGo.gameObject.SetActive(true);
            // Trash talk has its own sentence format; every other channel goes through Chat, which
            // also handles whispers and sender-less lines.
            var text = chatType != TChatType.ctTrashTalk ? Chat(chatType, fromName, toName, formattedText) : Trash(fromName, formattedText);
            newChatGo.Set(text, properties);
            return newChatGo;
        }

        /// <summary>
        /// 创建一片指定类型、有结构的聊天句子
        /// </summary>
        public string Build(ChatContentType type, Dictionary<string, string> properties, string content, string url = null)
        {
            // Plain text needs no tag, so Undefined and Text return the content unchanged and url
            // is ignored.
            if (type == ChatContentType.Undefined || type == ChatContentType.Text)
                return content;

            // For type 3, if printDict renders the properties as a=1, typeStr becomes 3?a=1; with
            // no properties it is just 3.
            var propStr = SysImport.printDict(properties, csPropKvSplit.ToString(), csPropItemSplit.ToString());
            var typeStr = string.IsNullOrEmpty(propStr)
                ? ((int)type).ToString()
                : string.Format("{0}{1}{2}", ((int)type).ToString(), csTypePropSplit, propStr);
            string value = string.Format(csChatFormat, csChatType, typeStr, content);

            if (url != null)
                value = string.Format(csChatFormat, csChatUrl, url.Replace("://", ";"), value);

            return value;
        }

        /// <summary>
        /// 尝试把带有消息类型信息的句子拆成类型和属性部分
        /// </summary>
        private bool TryParseType(string content, out ChatContentType type, out Dictionary<string, string> properties)
        {
            type = ChatContentType.Text;
            properties = null;

            try
            {
                var typeProp = TGameChat.ParseProperty(content, csChatType);
                if (!string.IsNullOrEmpty(typeProp))
                {
                    // format: type?pname1=pvalue1&pname2=pvalue2
                    var kvPair = splitKeyValue(typeProp, csTypePropSplit);
                    // For 3?a=1&b=2, kvPair is {3, a=1&b=2}; a non-numeric type makes int.Parse
                    // throw into the catch.
                    type = (ChatContentType)int.Parse(kvPair[0]);
                    var rawProps = kvPair[1];
                    if (!string.IsNullOrEmpty(rawProps))
                    {
                        // Empty items, such as those from a doubled &, are dropped; each remaining
                        // item splits at its first =, so a=1&b=2 yields {a:1, b:2}.
                        var allProp = rawProps.Split(new[] { csPropItemSplit }, StringSplitOptions.RemoveEmptyEntries);
                        if (allProp.Length > 0)
                        {
                            properties = new Dictionary<string, string>();
                            foreach (var prop in allProp)
                            {
                                kvPair = splitKeyValue(prop, csPropKvSplit);
                                // A repeated key makes Add throw, which also ends in the catch.
                                properties.Add(kvPair[0], kvPair[1]);
                            }
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the raw content and reported as false instead of
                // reaching ParseChat.
                DebugWrapper.LogExceptionWithExtraMessage(ex, "尝试解析聊天内容时发生异常：" + content);
                return false;
            }
        }

        /// <summary>
        /// 分离string中的key和value
        /// </summary>
        private string[] splitKeyValue(string value, char split)
        {
            // Splits at the first occurrence only; when the separator is missing or is the last
            // character, the whole string becomes the key with an empty value, so 3? gives {3?,
            // empty}.
            var idx = value.IndexOf(split);
            if (idx < 0 || idx >= value.Length - 1)
            {
                return new[] { value, string.Empty };
            }

            return new[] { value.Substring(0, idx), value.Substring(idx + 1) };
        }

        private string Trash(string fromName, string content)
        {
            // The channel label is always the common one, the sender gets the user-name color, and
            // only the content takes the trash-talk channel color.
            return string.Format(
                csFormatChatTrash,
                formatChannel(TChatType.ctCommon),
                UIUtils.WrapColor(fromName, userNameColor),
                UIUtils.WrapColor(content, getChannelColor(TChatType.ctTrashTalk))
            );
        }

        private string Chat(TChatType chatType, string fromName, string toName, string content)
        {
            var channel = formatChannel(chatType);

            var secretMsg = !string.IsNullOrEmpty(toName);
            // With showHeader off, every line is treated as sender-less, so even a whisper prints
            // only channel and content.
            var systemMsg = !showHeader || string.IsNullOrEmpty(fromName);
            var format = systemMsg ? csFormatChatNoSender :
                secretMsg ? csFormatChatWithReceiver : csFormatChatNormal;

            var senderColor = userNameColor;
            // A whisper whose sender and receiver are equal switches to the talking-to-self
            // format; sender-less lines never do.
            if (secretMsg && !systemMsg && fromName.Equals(toName))
            {
                format = csFormatChatToSelf;
            }

            string result = string.Format(
                format,
                channel,
                UIUtils.WrapColor(fromName, senderColor),
                content,
                !secretMsg ? null : UIUtils.WrapColor(toName, userNameColor)
            );

            // With applyChannelColor on, the whole sentence is wrapped once more in the channel
            // color, around the inner name colors.
            if (!applyChannelColor)
                return result;

            return UIUtils.WrapColor(result, getChannelColor(chatType));
        }

        private string formatChannel(TChatType chatType)
        {
            // Empty when channel labels are hidden, so the {0} slot disappears from every format.
            if (!showChannel)
                return string.Empty;

            return string.Format(csFormatChannel, getChannelName(chatType));
        }

        private Color getChannelColor(TChatType chatType)
        {
            // The first entry for the channel wins; channels without an entry fall back to white.
            foreach (var value in channelColor)
            {
                if (value.Channel == chatType)
                    return value.Color;
            }

            return Color.white;
        }

        private string getChannelName(TChatType chatType)
        {
            // ctCommon and any channel without its own case share the default label.
            switch (chatType)
            {
                case TChatType.ctConsortia:
                    return "公会";
                case TChatType.ctSystem:
                    return "系统";
                case TChatType.ctGroup:
                    return "队伍";
                case TChatType.ctFriend:
                    return "好友";
                case TChatType.ctFans:
                    return "粉丝";
                case TChatType.ctCommon:
                default:
                    return "房间";
            }
        }

        private ChatContentBase FindContentPrefabByType(ChatContentType contentType)
        {
            // Null slots are skipped and the first prefab with a matching type wins; with no match
            // the default prefab is returned, which may be unassigned.
            foreach (var itemPrefab in ItemPrefabs)
            {
                if (itemPrefab != null && contentType == itemPrefab.Type)
                    return itemPrefab;
            }

            return DefaultItemPrefab;
        }

        #region ChannelColor
        [Serializable]
        private class ChannelColor
        {
            public TChatType Channel;
            public Color Color = Color.white;
        }
        #endregion
    }

}
