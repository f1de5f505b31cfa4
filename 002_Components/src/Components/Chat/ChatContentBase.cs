/*
 * Base view for one chat line: ChatFormatter hands it formatted text and parsed properties through
 * Set, subclasses render them by overriding Refresh, and they call onClickCallback to raise
 * onClick with themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

namespace Components.Chat
{
    public class ChatContentBase : MonoBehaviour
    {
        [SerializeField]
        private ChatContentType typeId;
        protected string formatedText;
        protected Dictionary<string, string> properties;

        public Action<ChatContentBase> onClick;

        public ChatContentType Type
        {
            get { return typeId; }
        }

        public string GetProp(string propKey)
        {
            if (properties == null)
                return string.Empty;

            var value = string.Empty;
            // When properties exist but lack the key, TryGetValue resets value to null, so the
            // result is null rather than empty.
            properties.TryGetValue(propKey, out value);
            return value;
        }

        public void Set(string formatedText, Dictionary<string, string> properties)
        {
            this.formatedText = formatedText;
            this.properties = properties;

            Refresh();
        }

        protected virtual void Refresh()
        {
        }

        protected void onClickCallback()
        {
            if (onClick != null)
                onClick(this);
        }
    }
}
