using System.Text.RegularExpressions;

namespace GameBase
{
    /// <summary>
    /// Reads the markup of chat lines: a block {\\name=value}text{//} gives the property name its value, and may
    /// hold other blocks (ChatFormatter.Build writes them).
    /// </summary>
    public static class TGameChat
    {
        static readonly Regex Tags = new Regex(@"\{\\\\[^}]*\}|\{//\}");

        /// <summary>The value of the first block of that name in the line; null when it has none.</summary>
        public static string ParseProperty(string content, string name)
        {
            if (content == null)
                return null;
            var match = Regex.Match(content, @"\{\\\\" + Regex.Escape(name) + @"=([^}]*)\}");
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>The line's text without its markup.</summary>
        public static string FilterFormat(string content)
        {
            return content == null ? null : Tags.Replace(content, string.Empty);
        }
    }
}
