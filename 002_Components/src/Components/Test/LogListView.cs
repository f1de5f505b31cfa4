using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Components.Test
{
    /// <summary>The lines a dev tool logs, shown one per line and written to the app's log.</summary>
    public class LogListView : MonoBehaviour
    {
        [SerializeField] Text m_Text;

        readonly List<string> m_Lines = new List<string>();

        public void Log(string line)
        {
            m_Lines.Add(line);
            m_Text.text = string.Join("\n", m_Lines);
            Debug.Log(line);
        }

        public void ClearLog()
        {
            m_Lines.Clear();
            m_Text.text = string.Empty;
        }
    }
}
