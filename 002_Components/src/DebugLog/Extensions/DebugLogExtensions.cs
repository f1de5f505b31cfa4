/*
 * Adds one extension method that passes its sequence and separator unchanged to GameBase.SysImport
 * and returns that call's result.
 */
using System.Collections.Generic;
using GameBase;

namespace DebugLog.Extensions
{
    public static class DebugLogExtensions
    {
        /// <summary>SysImport.printArray as an extension.</summary>
        public static string printArray<T>(this IEnumerable<T> array, string separator)
        {
            return SysImport.printArray(array, separator);
        }
    }
}
