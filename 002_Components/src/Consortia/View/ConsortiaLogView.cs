/*
 * Shows a consortium's log as one rich-text block in a scroll view. Each TeamLog becomes one line,
 * with its creation time and its contents each wrapped in a colour tag. The tag openings are
 * inspector-set strings, and COLOR_END closes each of them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using Components.Team;

namespace Consortia.View
{
    public class ConsortiaLogView : MonoBehaviour
    {
        #region Inspector Retrieve
        [SerializeField]
        private Text m_ContentText;

        [SerializeField]
        private ScrollRect m_ScrollRect;
        #endregion

        #region Data Model
        public class Model
        {
            public TeamLog[] logs;
        }
        #endregion

        #region Variables

        [SerializeField]
        private string m_DateColorFront = "<color=#00ff00>";

        [SerializeField]
        private string m_ContentColorFront = "<color=#ffffff>";

        private const string COLOR_END = "</color>";
        #endregion

        #region Update Model
        public void UpdateModel(Model model)
        {
            gameObject.SetActive(true);

            m_ContentText.text = GetContent(model);
            // A vertical normalised position of 1 is the top of a Unity ScrollRect, so each update
            // starts at the first log line.
            m_ScrollRect.verticalNormalizedPosition = 1;
        }

        private string GetContent(Model model)
        {
            var sb = new StringBuilder();
            // An empty logs array yields empty text; each entry adds one line ending in a line
            // break.
            foreach (var log in model.logs)
            {
                var timeStr = TimeUtility.TimeSpanToDateTime(log.CreateTime).ToString("yyyy年MM月dd日  HH : mm");
                sb.AppendLine(string.Format("{0}{1}{2}   {3}{4}{5}", 
                    m_DateColorFront, timeStr, COLOR_END,
                    m_ContentColorFront, log.Contents, COLOR_END));
            }
            return sb.ToString();
        }

        public void OnClickClose()
        {
            gameObject.SetActive(false);
        }
        #endregion
    }
}
