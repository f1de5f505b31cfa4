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
    }
}
