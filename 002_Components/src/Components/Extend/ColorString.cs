using System.Globalization;
using UnityEngine;

namespace Components.Extend
{
    /// <summary>Colours written as text.</summary>
    public static class ColorString
    {
        /// <summary>Reads "#RRGGBB" or "#RRGGBBAA" into color; false, and color as it was, for other text.</summary>
        public static bool Hex2Color(string hex, ref Color color)
        {
            var h = hex?.TrimStart('#');
            if (h == null || (h.Length != 6 && h.Length != 8) || !uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return false;
            if (h.Length == 6) v = (v << 8) | 0xFF;
            color = new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}
