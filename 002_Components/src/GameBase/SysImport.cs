using System;
using System.Collections.Generic;

namespace GameBase
{
    public static partial class SysImport
    {
        /// <summary>
        /// Joins the items' texts with the separator.
        /// </summary>
        public static string printArray<T>(IEnumerable<T> array, string separator)
        {
            return string.Join(separator, array);
        }

        /// <summary>
        /// Whether the two texts are the same but for case.
        /// </summary>
        public static bool strIsEqualIgnoreCase(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
