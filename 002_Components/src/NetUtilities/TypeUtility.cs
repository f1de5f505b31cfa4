/*
 * Exposes a ForEach helper that forwards its items and action to EnumerableExtension.ForEach.
 */
using System;
using System.Collections.Generic;
using Nornerio.Bamboo;

namespace NetUtilities {
    public static class TypeUtility {
        public static void ForEach<T>(IEnumerable<T> items, Action<T> action) => EnumerableExtension.ForEach(items, action);
    }
}
