using System.Collections.Generic;
using Nornerio.Bamboo.Utils;

/// <summary>
/// Makes Nornerio.Bamboo's IsNullOrEmpty reachable from the parts that do not import that namespace.
/// </summary>
public static class ArrayIsNullOrEmptyExtension
{
    public static bool IsNullOrEmpty<T>(this IList<T> array) => ArrayExtension.IsNullOrEmpty(array);
}
