using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>A log shown in one text: each Append adds a line under the ones before.</summary>
    public class SimpleTextLogView : MonoBehaviour
    {
        [SerializeField] private Text m_Text;

        private readonly StringBuilder m_Content = new StringBuilder();

        public void ClearContent()
        {
            m_Content.Clear();
            m_Text.text = "";
        }

        public void Append(string line)
        {
            if (m_Content.Length > 0) m_Content.Append('\n');
            m_Content.Append(line);
            m_Text.text = m_Content.ToString();
        }
    }
}
