/*
 * List helpers that treat a null list as empty and turn out-of-range reads into a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nornerio.Bamboo.Utils
{
	public static class ArrayExtension
	{
		public static int SafeLength<T>(this IList<T> array)
		{
			return array == null ? 0 : array.Count;
		}

		public static T SafeGetWithDefault<T>(this IList<T> list, int index, T defaultValue)
		{
			if (list == null)
			{
				return defaultValue;
			}
			if (index < 0 || index >= list.Count)
			{
				return defaultValue;
			}
			var res = list[index];
			// A stored null also falls back, so reading index 1 of {"a", null} with default "x"
			// gives "x".
			if (res != null)
			{
				return res;
			}
			return defaultValue;
		}

		public static bool IsNullOrEmpty<T>(this IList<T> array)
		{
			return array.SafeLength() == 0;
		}
	}
}
