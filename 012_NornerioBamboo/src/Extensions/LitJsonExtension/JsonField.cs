/*
 * Reads and writes single JSON properties through a LitJson reader or writer. Each read first
 * checks that the current key matches, then advances to the value and parses it, and falls back to
 * a default when any step fails.
 */
using System.Diagnostics.CodeAnalysis;
using LitJson;

namespace Nornerio.Bamboo.Extensions.LitJsonExtension
{
	[ExcludeFromCodeCoverage]
	public static class JsonField
	{
		/// <summary>
		/// Keys are compared case-insensitively, and Read runs only when they match because of the
		/// short-circuit &amp;&amp;, so a non-matching key leaves the reader where it was.
		/// </summary>
		private static bool isValid(JsonReader reader, string srcKey, string destKey)
		{
			return string.Compare(srcKey, destKey, true) == 0 && reader.Read() && reader.Value != null;
		}

		public static bool readString(JsonReader reader, string srcKey, string destKey, ref string val,
			string defaultVal)
		{
			// The default is stored first, so val holds defaultVal on every false return.
			val = defaultVal;
			if (isValid(reader, srcKey, destKey))
			{
				val = reader.Value.ToString();
				return true;
			}

			return false;
		}

		public static bool readInt(JsonReader reader, string srcKey, string destKey, ref int val, int defaultVal)
		{
			val = defaultVal;
			if (isValid(reader, srcKey, destKey))
			{
				// A matched key whose value fails to parse still returns false after the reader
				// has moved on; for example, 3.5 is read as "3.5", which int.TryParse rejects.
				if (int.TryParse(reader.Value.ToString(), out var parsed))
				{
					val = parsed;
					return true;
				}
			}

			return false;
		}

		public static bool readInt64(JsonReader reader, string srcKey, string destKey, ref long val,
			long defaultVal)
		{
			val = defaultVal;
			if (isValid(reader, srcKey, destKey))
			{
				if (long.TryParse(reader.Value.ToString(), out var parsed))
				{
					val = parsed;
					return true;
				}
			}

			return false;
		}

		public static bool readFloat(JsonReader reader, string srcKey, string destKey, ref float val,
			float defaultVal)
		{
			val = defaultVal;
			// Both the value's ToString and float.TryParse use the current culture, so the decimal
			// separator follows that culture.
			if (isValid(reader, srcKey, destKey) && float.TryParse(reader.Value.ToString(), out var parsed))
			{
				val = parsed;
				return true;
			}

			return false;
		}

		public static void writeString(JsonWriter writer, string srcKey, string val)
		{
			// The property name is written before the value, so the writer must currently be
			// inside an object.
			writer.WritePropertyName(srcKey);
			writer.Write(val);
		}

		public static void writeFloat(JsonWriter writer, string srcKey, float val)
		{
			writer.WritePropertyName(srcKey);
			writer.Write(val);
		}

		public static void writeInt(JsonWriter writer, string srcKey, int val)
		{
			writer.WritePropertyName(srcKey);
			writer.Write(val);
		}

		public static void writeInt64(JsonWriter writer, string srcKey, long val)
		{
			writer.WritePropertyName(srcKey);
			writer.Write(val);
		}
	}
}
