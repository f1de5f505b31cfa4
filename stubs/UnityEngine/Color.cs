// Stand-in for UnityEngine: colours and the HTML colour parser.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color red => new Color(1, 0, 0, 1);

        /// <summary>
        /// Each channel is compared on its own here, within 1e-5. Unity instead compares the
        /// colours as a Vector4 and passes them when the squared length of the difference is below
        /// 1e-5 squared. So four channels each off by 0.9e-5 are equal here but not in Unity.
        /// </summary>
        public static bool operator ==(Color x, Color y) =>
            Math.Abs(x.r - y.r) < 1e-5f && Math.Abs(x.g - y.g) < 1e-5f && Math.Abs(x.b - y.b) < 1e-5f && Math.Abs(x.a - y.a) < 1e-5f;
        public static bool operator !=(Color x, Color y) => !(x == y);

        public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
        public override bool Equals(object other) => other is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, Color> Named = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase)
        {
            ["red"] = Color.red, ["cyan"] = new Color(0, 1, 1), ["blue"] = new Color(0, 0, 1), ["darkblue"] = new Color(0, 0, 160 / 255f),
            ["lightblue"] = new Color(173 / 255f, 216 / 255f, 230 / 255f), ["purple"] = new Color(128 / 255f, 0, 128 / 255f),
            ["yellow"] = new Color(1, 1, 0), ["lime"] = new Color(0, 1, 0), ["fuchsia"] = new Color(1, 0, 1), ["magenta"] = new Color(1, 0, 1),
            ["white"] = Color.white, ["silver"] = new Color(192 / 255f, 192 / 255f, 192 / 255f), ["grey"] = new Color(128 / 255f, 128 / 255f, 128 / 255f),
            ["gray"] = new Color(128 / 255f, 128 / 255f, 128 / 255f), ["black"] = Color.black, ["orange"] = new Color(1, 165 / 255f, 0),
            ["brown"] = new Color(165 / 255f, 42 / 255f, 42 / 255f), ["maroon"] = new Color(128 / 255f, 0, 0), ["green"] = new Color(0, 128 / 255f, 0),
            ["olive"] = new Color(128 / 255f, 128 / 255f, 0), ["navy"] = new Color(0, 0, 128 / 255f), ["teal"] = new Color(0, 128 / 255f, 128 / 255f),
            ["aqua"] = new Color(0, 1, 1),
        };

        /// <summary>Reads #RGB, #RGBA, #RRGGBB, #RRGGBBAA or a colour name, as Unity does.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.white;
            if (string.IsNullOrEmpty(htmlString)) return false;
            if (htmlString[0] != '#') return Named.TryGetValue(htmlString, out color);
            var hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var wide = "";
                foreach (var c in hex) wide += new string(c, 2);
                hex = wide;
            }
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }

        /// <summary>The colour as RRGGBBAA hex digits, each channel rounded to a byte.</summary>
        public static string ToHtmlStringRGBA(Color color)
        {
            int B(float c) => (int)Math.Round(Math.Clamp(c, 0f, 1f) * 255f);
            return string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}", B(color.r), B(color.g), B(color.b), B(color.a));
        }
    }
}
