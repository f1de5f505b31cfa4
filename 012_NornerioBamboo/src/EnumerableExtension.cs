/*
 * Adds ForEach to any sequence, running an action on each item in enumeration order, optionally
 * with its zero-based position.
 */
using System;
using System.Collections.Generic;

namespace Nornerio.Bamboo
{
	public static class EnumerableExtension
	{
		public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
		{
			if (enumerable == null)
			{
				// Only the sequence is checked here; a null action throws only when the first item
				// is reached.
				throw new ArgumentNullException("enumerable");
			}
			foreach (var i in enumerable)
			{
				action(i);
			}
		}

		public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T, int> action)
		{
			if (enumerable == null)
			{
				throw new ArgumentNullException("enumerable");
			}
			int index = 0;
			foreach (var i in enumerable)
			{
				action(i, index);
				index++;
			}
		}
	}
}
