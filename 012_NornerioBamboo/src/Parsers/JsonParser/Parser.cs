/*
 * Converts between CLR objects and LitJson JsonData in both directions, matching members and enum
 * fields by bind names from a shared BindInfoCache. Reading enters through Parse, ParseWithType or
 * TryParse and reaches ExtractValueFromJsonData. That method tries custom parsers first, then
 * primitives, collections, enums, Guid and value tuples, and finally maps an object member by
 * member. Nested values are read through the NoException wrapper, so a failing element or member
 * is logged and becomes null or its default rather than failing the whole parse. Writing enters
 * through ToJson or TryToJson and recurses in ExtractJsonDataFromObj on each value's runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nornerio.Bamboo.Utils;
using Nornerio.CoreData.Pattern;
using Nornerio.CoreData.Pattern.Extends;
using LitJson;
using Type = System.Type;

namespace Nornerio.Bamboo.Parsers.JsonParser
{
	public class Parser : IJsonParser
	{
		/// <summary>
		/// Keyed by exact target type and checked before every built-in rule, so a registration can
		/// replace how even int is read.
		/// </summary>
		private readonly Dictionary<Type, ParserFunc> customParsers = new Dictionary<Type, ParserFunc>();
		private readonly BindInfoCache _bindInfoCache = new BindInfoCache();

		public delegate T ParserDelegate<T>(Parser parser, JsonData data);

		private delegate object ParserFunc(JsonData data);

		public T Parse<T>(string str)
		{
			// A string target returns the input text itself rather than a parsed JSON string, so
			// quoted input keeps its quotes.
			if (typeof(T) == typeof(string))
			{
				return (T) (object) str;
			}

			// Errors from JsonMapper.ToObject propagate from here; conversion errors are logged
			// and give null, and casting that null to a non-nullable value type throws
			// NullReferenceException.
			return Parse<T>(JsonMapper.ToObject(str));
		}

		public T Parse<T>(JsonData jsonData)
		{
			return (T) ExtractValueFromJsonDataNoException(jsonData, typeof(T));
		}

		public object ParseWithType(JsonData jsonData, Type type)
		{
			// Returns null after logging when conversion fails.
			return ExtractValueFromJsonDataNoException(jsonData, type);
		}

		public bool TryParse<T>(string str, out T ret)
		{
			try
			{
				if (typeof(T) == typeof(string))
				{
					ret = (T) (object) str;
					return true;
				}

				return TryParse<T>(JsonMapper.ToObject(str), out ret);
			}
			catch (Exception e)
			{
				ret = default;
				LogError(e);
				return false;
			}
		}

		public bool TryParse<T>(JsonData jsonData, out T ret)
		{
			try
			{
				// The throwing extractor is called at the top level, so an error there is logged
				// and returns false; a null result, such as an unknown enum name, also returns
				// false.
				var jsonValue = ExtractValueFromJsonData(jsonData, typeof(T));
				if (jsonValue == null)
				{
					ret = default;
					return false;
				}
				else
				{
					ret = (T) jsonValue;
					return true;
				}
			}
			catch (Exception e)
			{
				ret = default;
				LogError(e);
				return false;
			}
		}

		public Debug.Logger Logger { get; set; }

		public void RegisterCustomParser<T>(ParserDelegate<T> del)
		{
			if (customParsers.ContainsKey(typeof(T)))
			{
				throw new Exception(string.Format("a parser could handle {0} has already exists.", typeof(T)));
			}

			// Registering the same T twice throws; the wrapper passes this parser to the delegate
			// along with the data.
			customParsers.Add(typeof(T), data => del(this, data));
		}

		/// <summary>
		/// Matches by value widened to long, so an enum of any underlying type is found; a ulong
		/// value beyond the long range falls into the catch and returns false.
		/// </summary>
		public bool TryGetBindNameFromEnum<T>(T e, out string str) where T : System.Enum
		{
			try
			{
				long intValue = Convert.ToInt64(e);
				foreach (var (updater, info) in _bindInfoCache.GetBindInfos(typeof(T), true,
					System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					// Compares against the value of each public static member, and the first match
					// in the order GetBindInfos yields wins, so aliased enum values report the
					// first bound name.
					if (Convert.ToInt64(updater.GetValue(e)) == intValue)
					{
						str = info.GetBindName();
						return true;
					}
				}

				str = null;
				return false;
			}
			catch (Exception)
			{
				str = null;
				return false;
			}
		}

		private object ExtractValueFromJsonDataNoException(JsonData jsonData, Type t)
		{
			try
			{
				return ExtractValueFromJsonData(jsonData, t);
			}
			catch (Exception e)
			{
				LogError(e);
				return null;
			}
		}

		private object ExtractValueFromJsonData(JsonData jsonData, Type t)
		{
			if (customParsers.TryGetValue(t, out var customParser))
			{
				return customParser(jsonData);
			}

			// Primitive targets go through JsonData's explicit conversion operators; decimal and
			// float are read via double, so they carry at most a double's precision, and float
			// narrows further.
			if (t == typeof(long))
			{
				return (long) jsonData;
			}

			if (t == typeof(decimal))
			{
				return (decimal) (double) jsonData;
			}

			if (t == typeof(int))
			{
				return (int) jsonData;
			}

			if (t == typeof(double))
			{
				return (double) jsonData;
			}

			if (t == typeof(float))
			{
				return (float) (double) jsonData;
			}

			if (t == typeof(bool))
			{
				return (bool) jsonData;
			}

			if (t == typeof(string))
			{
				return (string) jsonData;
			}

			if (t == typeof(System.Numerics.BigInteger))
			{
				// A BigInteger can only come from a value that fits in a long.
				return new System.Numerics.BigInteger((long) jsonData);
			}

			if (t == typeof(DateTime))
			{
				// The long is passed to EpochTime.ToUtcDateTime, whereas ExtractJsonDataFromObj
				// writes a DateTime as milliseconds since 1970-01-01.
				return EpochTime.ToUtcDateTime((long) jsonData);
			}

			// Each element is converted through the NoException wrapper, so a failed element is
			// stored as null; the typed array then feeds HashSet<T>(IEnumerable<T>), which drops
			// duplicates.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>))
			{
				List<JsonData> list = new List<JsonData>();
				foreach (var jd in (IEnumerable) jsonData)
				{
					list.Add((JsonData) jd);
				}

				Type elementType = t.GenericTypeArguments[0];

				var values = list.Select(x => ExtractValueFromJsonDataNoException(x, elementType)).ToList();
				Array collection = Array.CreateInstance(elementType, values.Count);
				for (int i = 0; i < values.Count; i++)
				{
					collection.SetValue(values[i], i);
				}

				return Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(elementType), collection);
			}

			// JSON object keys are added as strings, so the dictionary's key type must accept a
			// string; values that fail conversion are stored as null.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Type valueType = t.GenericTypeArguments[1];
				var v = (IDictionary) Activator.CreateInstance(t);
				foreach (string key in jsonData.Keys)
				{
					v.Add(key, ExtractValueFromJsonDataNoException(jsonData[key], valueType));
				}

				return v;
			}

			if (t.IsArray)
			{
				Type elementType = t.GetElementType();

				// The array length equals jsonData.Count, so [1,2,3] gives three elements in the
				// same order.
				Array values = Array.CreateInstance(elementType, jsonData.Count);

				for (int i = 0; i < jsonData.Count; i++)
				{
					values.SetValue(ExtractValueFromJsonDataNoException(jsonData[i], elementType), i);
				}

				return values;
			}

			if (t.IsEnum)
			{
				// Enums are read from a string and compared with bind names by exact,
				// case-sensitive equality; when nothing matches, a warning is logged and null is
				// returned, with no numeric fallback in this path.
				var str = (string) ExtractValueFromJsonDataNoException(jsonData, typeof(string));
				foreach (var (updater, info) in _bindInfoCache.GetBindInfos(t, true,
					System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					if (info.GetBindName() == str)
					{
						// Enum.ToObject converts the field's raw constant into the enum type.
						return System.Enum.ToObject(t, updater.GetRawConstantValue());
					}
				}

				Logger?.Warning?.Log($"[Parser][Fail] can not found enum field info: {t} - {str}");
				return null;
			}

			if (t == typeof(Guid))
			{
				// A Guid is read from a JSON string in any format that Guid's string constructor
				// accepts.
				return new Guid((string) jsonData);
			}

			if (TypeExtension.IsValueTupleType(t, false))
			{
				return MappingTuple(jsonData, t);
			}

			// Any other type is treated as a JSON object and mapped onto its public instance
			// members.
			return MappingMap(jsonData, t);
		}

		private object MappingMap(JsonData jsonData, Type type)
		{
			// Input that is not an object, such as an array or a number, throws
			// ParseErrorException.
			if (!jsonData.IsObject)
			{
				throw new ParseErrorException(null, type, jsonData.ToJson(),
					"input json struct is not an Object!");
			}

			// Requires a public parameterless constructor.
			object instance = Activator.CreateInstance(type);

			foreach (var (updater, info) in
				_bindInfoCache.GetBindInfos(type, true, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			{
				// Members that cannot be written are skipped.
				if (!updater.Writeable) continue;
				var bindName = info.GetBindName();
				// The bind info's default covers an absent or null key and a failed or null
				// conversion, and a failing member is logged with its bind name without stopping
				// the others. For example, with the key absent and a default of 5 the member is
				// set to 5, while with a null default the member keeps its constructed value.
				var defaultValue = info.GetDefaultValue();

				JsonData data = null;
				if (jsonData.TryGetValue(bindName, out data) && data != null)
				{
					try
					{
						defaultValue = ExtractValueFromJsonData(data, updater.ValueType) ?? defaultValue;
					}
					catch (Exception e)
					{
						LogError(new ParseErrorException(bindName, updater.ValueType, jsonData.ToJson(), e.Message));
					}
				}
				if (defaultValue != null)
				{
					updater.SetValue(instance, defaultValue);
				}
			}


			return instance;
		}

		private object MappingTuple(JsonData jsonData, Type type)
		{
			// The input must be a JSON array with exactly one element per tuple item, such as
			// [1,"a"] for (int, string); items are converted by position and passed to the tuple
			// constructor.
			if (!jsonData.IsArray)
			{
				throw new ParseErrorException(null, type, jsonData.ToJson(),
					"can not parse to tuple, input is not array: type");
			}

			Type[] itemTypes = type.GetGenericArguments();
			if (itemTypes.Length != jsonData.Count)
			{
				throw new ParseErrorException(null, type, jsonData.ToJson(),
					$"can not parse to tuple, count mismatch! input count:{jsonData.Count}, tuple count:{itemTypes.Length}");
			}

			object[] items = new object[jsonData.Count];
			for (int i = 0; i < itemTypes.Length; i++)
			{
				items[i] = ExtractValueFromJsonDataNoException(jsonData[i], itemTypes[i]);
			}

			return Activator.CreateInstance(type, items);
		}

		/// <summary>
		/// Logs only through Logger.Error, and nothing is logged when Logger or Error is null.
		/// </summary>
		private void LogError(Exception exception)
		{
			Logger?.Error?.Log($"[Parser][Fail] error:{exception}");
		}

		public string ToJson<T>(T ret)
		{
			// Strings are returned as they are rather than JSON-encoded, so abc comes back as abc
			// and not as a quoted literal.
			if (typeof(T) == typeof(string))
			{
				return ret.ToString();
			}

			return TryToJson(ret);
		}

		/// <summary>
		/// Returns null after logging when conversion fails.
		/// </summary>
		private string TryToJson<T>(T ret)
		{
			TryToJson(ret, out string str);
			return str;
		}

		public bool TryToJson<T>(T ret, out string str)
		{
			try
			{
				// A null ret converts to a null JsonData, so calling ToJson throws here and the
				// method returns false with str set to null.
				str = ExtractJsonDataFromObj(ret, typeof(T)).ToJson();
				return true;
			}
			catch (Exception e)
			{
				LogError(e);
				str = null;
				return false;
			}
		}

		private JsonData ExtractJsonDataFromObj(object obj, Type t)
		{
			// Top-level dispatch uses the declared type t, while nested members and elements use
			// each value's runtime type, so a derived value writes its own members.
			if (obj == null)
			{
				return null;
			}

			if (t == typeof(long))
			{
				return (long) obj;
			}

			if (t == typeof(decimal))
			{
				// decimal and float are both written as double.
				return (double) (decimal) obj;
			}

			if (t == typeof(int))
			{
				return (int) obj;
			}

			if (t == typeof(double))
			{
				return (double) obj;
			}

			if (t == typeof(float))
			{
				return (double) (float) obj;
			}

			if (t == typeof(bool))
			{
				return (bool) obj;
			}

			if (t == typeof(string))
			{
				return (string) obj;
			}

			if (t == typeof(System.Numerics.BigInteger))
			{
				// The explicit BigInteger-to-long cast throws OverflowException outside the long
				// range, and the catch in TryToJson turns that into false.
				return (long) (System.Numerics.BigInteger) obj;
			}

			if (t == typeof(DateTime))
			{
				// Counts milliseconds since 1970-01-01 without regard to DateTime.Kind, so
				// 1970-01-02 gives 86400000.
				TimeSpan span = ((DateTime) obj).Subtract(new DateTime(1970, 1, 1));
				return (long) span.TotalMilliseconds;
			}

			if (t == typeof(Guid))
			{
				// Guid.ToString produces the hyphenated 32-digit format.
				return ((Guid) obj).ToString();
			}

			if (t.IsEnum)
			{
				foreach (var (updater, info) in _bindInfoCache.GetBindInfos(t, true,
					System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					// Only members whose type is the enum itself are compared, matching by value
					// widened to long; when nothing matches, a warning is logged and null is
					// written.
					if (updater.ValueType == t && Convert.ToInt64(updater.GetRawConstantValue()) == Convert.ToInt64(obj))
					{
						return info.GetBindName();
					}
				}

				Logger?.Warning?.Log($"[ToJson][Fail] can not found enum bind name: {t} - {obj}");
				return null;
			}

			// Only dictionaries with string keys match here, and any other dictionary falls
			// through to the member-map branch at the end.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && t.GenericTypeArguments[0] == typeof(string))
			{
				JsonData dict = new JsonData();
				dict.SetJsonType(JsonType.Object);
				foreach (DictionaryEntry entry in (IDictionary) obj)
				{
					dict[(string) entry.Key] = entry.Value == null ? null : ExtractJsonDataFromObj(entry.Value, entry.Value.GetType());
				}

				return dict;
			}

			// Because && binds tighter than ||, this matches any HashSet<> or any array, and each
			// element is written by its runtime type.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>) || t.IsArray)
			{
				JsonData array = new JsonData();
				array.SetJsonType(JsonType.Array);
				foreach (var element in (IEnumerable) obj)
				{
					array.Add(ExtractJsonDataFromObj(element, element.GetType()));
				}

				return array;
			}

			// A tuple becomes an array of Item1 through ItemN, read in order with their declared
			// item types.
			if (TypeExtension.IsValueTupleType(t, false))
			{
				JsonData tuple = new JsonData();
				tuple.SetJsonType(JsonType.Array);
				Type[] itemTypes = t.GetGenericArguments();
				for (int i = 0; i < itemTypes.Length; i++)
				{
					var field = t.GetField("Item" + (i + 1));
					tuple.Add(ExtractJsonDataFromObj(field.GetValue(obj), itemTypes[i]));
				}

				return tuple;
			}

			// Any other type becomes an object of its public instance members keyed by bind name,
			// leaving out members whose value is null.
			JsonData map = new JsonData();
			map.SetJsonType(JsonType.Object);
			foreach (var (updater, info) in _bindInfoCache.GetBindInfos(t, true,
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			{
				var bindName = info.GetBindName();
				var value = updater.GetValue(obj);
				if (value != null)
				{
					map[bindName] = ExtractJsonDataFromObj(value, value.GetType());
				}
			}

			return map;
		}
	}
}
