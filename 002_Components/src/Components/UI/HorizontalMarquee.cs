using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI
{
    /// <summary>
    /// Runs messages from right to left through its area, one at a time; the last one runs again until another
    /// comes.
    /// </summary>
    public class HorizontalMarquee : MonoBehaviour
    {
        [SerializeField] Text m_Text;
        [SerializeField] float m_Speed = 60f;

        readonly Queue<string> m_Waiting = new Queue<string>();

        /// <summary>Shows the message at once, dropping those waiting, or with append after the ones before it.</summary>
        public void FeedMessage(string message, bool append)
        {
            if (!append)
            {
                m_Waiting.Clear();
                Run(message);
            }
            else
            {
                m_Waiting.Enqueue(message);
            }
        }

        void Run(string message)
        {
            m_Text.text = message;
            var rt = m_Text.rectTransform;
            rt.anchoredPosition = new Vector2(((RectTransform)transform).rect.width, rt.anchoredPosition.y);
        }

        void Update()
        {
            var rt = m_Text.rectTransform;
            var pos = rt.anchoredPosition;
            pos.x -= m_Speed * Time.deltaTime;
            rt.anchoredPosition = pos;
            if (pos.x < -rt.rect.width)
                Run(m_Waiting.Count > 0 ? m_Waiting.Dequeue() : m_Text.text);
        }
    }
}
