/*
 * Renders values as readable text: strings in double quotes, null as "null", sequences in square
 * brackets and dictionaries in braces, each item going through the object overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nornerio.Bamboo
{
	public static class Formatter
	{
		public static string Format(this object o)
		{
			// For example, 5 gives 5, the string a gives "a", and null gives null.
			return o is string ? string.Format("\"{0}\"", o) : o?.ToString() ?? "null";
		}

		public static string Format(this string str)
		{
			return "\"" + str + "\"";
		}

		public static string Format<T>(this IEnumerable<T> enumerable, string separator = ", ")
		{
			// Items are rendered through Format(object), so a list of "a" and null gives ["a",
			// null].
			return FormatEnumerable(enumerable, d => Format(d), separator, "[", "]");
		}

		public static string Format<TKey, TValue>(this IDictionary<TKey, TValue> dict, string kvSeparator = ": ", string separator = ", ")
		{
			// Each pair is key, kvSeparator, value, so a map from "x" to 1 gives {"x": 1}.
			return FormatEnumerable(dict, kv => Format(kv.Key) + kvSeparator + Format(kv.Value), separator, "{", "}");
		}

		public static string FormatEnumerable<T>(IEnumerable<T> data, Func<T, string> itemFormatter, string separator, string beginString, string endString)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// An empty sequence gives just the two brackets, such as "[]".
			return beginString + string.Join(separator, data.Select(itemFormatter)) + endString;
		}
	}
}
