using System;
using System.Collections.Generic;
using Nornerio.Bamboo;

/// <summary>
/// Makes Nornerio.Bamboo's ForEach reachable from the parts that do not import that namespace.
/// </summary>
public static class EnumerableForEachExtension
{
    public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action) =>
        EnumerableExtension.ForEach(enumerable, action);

    public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T, int> action) =>
        EnumerableExtension.ForEach(enumerable, action);
}
