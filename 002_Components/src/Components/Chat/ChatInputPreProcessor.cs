using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using GameBase;

namespace Components.Chat
{
    public class ChatInputPreProcessor : MonoBehaviour
    {
        static ChatInputPreProcessor Current = null;

        [Serializable]
        class StringPair
        {
            public string Key;
            public string Value;
        }

        /// <summary>
        /// Matches "/command rest": group 1 is the command word, group 2 everything after the first
        /// run of whitespace. A bare "/pic" with no trailing space does not match and passes
        /// through unchanged.
        /// </summary>
        static Regex regex = new Regex(@"^/(\w+)\s+(.*)", RegexOptions.IgnoreCase);
        delegate string HandleFunc(string input);
        static Dictionary<string, HandleFunc> handleFuncMap = new Dictionary<string, HandleFunc>
        {
            { "pic", handlePic },
            { "rec", handleGameRec },
            { "tt", handleTT },
        };

        const string tip = "不支持的消息格式，请下载最新版本查看";

        [SerializeField]
        StringPair[] builtinTrashTalks;

        /// <summary>
        /// Returns the input unchanged unless it starts with a registered command. Commands are
        /// looked up case-sensitively even though the regex ignores case, so "/PIC x" is left as
        /// typed.
        /// </summary>
        public string Process(string input)
        {
            // handleTT is static and reads the serialized taunt table through Current, so this
            // must be set before dispatching.
            Current = this;
            var ret = input;
            var match = regex.Match(input);
            HandleFunc func;
            if (match.Success && match.Groups.Count > 1 && handleFuncMap.TryGetValue(match.Groups[1].Value, out func))
            {
                var param = match.Groups.Count > 2 ? match.Groups[2].Value : String.Empty;
                ret = func(param);
            }
            return ret;
        }

        static string handlePic(string input)
        {
            var props = new Dictionary<string, string>
            {
                { "url", input },
            };
            // The tip text and download page are embedded as the fallback shown by clients that
            // cannot render this content type.
            return ChatFormatter.Current.Build(ChatContentType.Image, props, tip, "https://download.gamesite.example/downloads.html");
        }

        static string handleGameRec(string input)
        {
            var props = new Dictionary<string, string>
            {
                { "id", input },
            };
            return ChatFormatter.Current.Build(ChatContentType.GameRecordShare, props, tip, "https://download.gamesite.example/downloads.html");
        }

        /// <summary>
        /// Replaces a taunt key with its configured text. An unknown key is sent as typed. The
        /// first matching entry wins on duplicate keys.
        /// </summary>
        static string handleTT(string input)
        {
            foreach(var item in Current.builtinTrashTalks)
            {
                if (item.Key == input)
                {
                    return item.Value;
                }
            }
            return input;
        }
    }
}
