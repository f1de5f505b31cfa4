using System;
using System.Collections.Generic;

namespace GameBase
{
    public static class GameBaseFuncs
    {
        /// <summary>The items from start on, joined by the separator.</summary>
        public static string strListToString(this List<string> strList, int start, string separator = ",")
        {
            return string.Join(separator, strList.GetRange(start, Math.Max(0, strList.Count - start)));
        }

        /// <summary>A message's flag: "1" or "true" (any case) is true, anything else false.</summary>
        public static bool strToBool(this string str)
        {
            return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Ticks (100 ns) as whole milliseconds, rounded.</summary>
        public static long ticksRoundToMilliseconds(this long ticks)
        {
            return (long)Math.Round(ticks / (double)TimeSpan.TicksPerMillisecond);
        }
    }
}
