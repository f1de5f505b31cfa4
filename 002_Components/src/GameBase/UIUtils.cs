using UnityEngine;

namespace GameBase
{
    public static class UIUtils
    {
        /// <summary>The text in rich-text colour markup: &lt;color=#RRGGBBAA&gt;text&lt;/color&gt;.</summary>
        public static string WrapColor(string text, Color color)
        {
            return string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(color), text);
        }
    }
}
