/*
 * Converts between CLR objects and EDN values from the Robertluo library in both directions.
 * Reading goes through ExtractValueFromEdn with the target type, which the Mapping methods use for
 * maps, sets, vectors and tuples. Writing goes through ExtractValueToEdn, which recurses on the
 * runtime type of each value. Members and enum fields are matched through the shared
 * _bindInfoCache, whose bind names become keywords via BindNameToEKeyword. The Try methods turn
 * any exception into false and a default value, while the plain Parse methods let exceptions
 * escape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nornerio.CoreData.Pattern.Extends;
using Microsoft.FSharp.Collections;
using Robertluo;
using Debug = Nornerio.Bamboo.Debug;
using Type = System.Type;

namespace Nornerio.Bamboo.Parsers.EdnParser
{
	public partial class Parser : IEdnParser
	{
		/// <summary>
		/// TryObjectToEdn uses this to report conversion exceptions, and it may be left null.
		/// </summary>
		public Debug.Logger Logger { get; set; }

		/// <summary>
		/// Syntax errors from Edn.Parse propagate to the caller.
		/// </summary>
		public T Parse<T>(string str)
		{
			return Parse<T>(Edn.Parse(str));
		}

		public T Parse<T>(Edn edn)
		{
			// Unboxing a null result into a non-nullable value type T throws
			// NullReferenceException.
			return (T) ExtractValueFromEdn(edn, typeof(T));
		}

		public bool TryObjectToEdn(object data, out Edn edn)
		{
			// A null input returns false without logging; conversion exceptions reach
			// Logger.Exception only when both Logger and its Exception property are set.
			if (data == null)
			{
				edn = null;
				return false;
			}

			try
			{
				edn = ExtractValueToEdn(data);
				return true;
			}
			catch (Exception e)
			{
				Logger?.Exception?.Log(e);
				edn = null;
				return false;
			}
		}

		public bool TryParse<T>(string ednStr, out T ret)
		{
			try
			{
				var edn = Edn.Parse(ednStr);
				return TryEdnToObject(edn, out ret);
			}
			catch (Exception)
			{
				ret = default(T);
				return false;
			}
		}

		public bool TryEdnToObject<T>(Edn edn, out T ret)
		{
			if (edn is null)
			{
				ret = default(T);
				return false;
			}

			try
			{
				ret = (T) ExtractValueFromEdn(edn, typeof(T));
				return true;
			}
			catch (Exception)
			{
				ret = default(T);
				return false;
			}
		}

		public delegate T ParserDelegate<T>(Parser parser, Edn data);

		private delegate object ParserFunc(Edn data);

		/// <summary>
		/// Keyed by exact target type; each entry wraps a public ParserDelegate.
		/// </summary>
		private readonly Dictionary<Type, ParserFunc> customParsers = new Dictionary<Type, ParserFunc>();

		/// <summary>
		/// Only one parser is allowed per exact type, so registering the same T twice throws; the
		/// wrapper passes this parser to the delegate along with the data.
		/// </summary>
		public void RegisterCustomParser<T>(ParserDelegate<T> del)
		{
			if (customParsers.ContainsKey(typeof(T)))
			{
				throw new Exception(string.Format("a parser could handle {0} has already exists.", typeof(T)));
			}

			customParsers.Add(typeof(T), data => del(this, data));
		}

		/// <summary>
		/// Integers are handled as Int64 and int, and floats as double and float; other numeric types
		/// fall through to the object-map branch.
		/// </summary>
		internal Edn ExtractValueToEdn(object o)
		{
			if (o == null)
				throw new ArgumentNullException("o");

			var objType = o.GetType();
			// Values that are already of an Edn type are returned unchanged, ahead of every other
			// case.
			if (typeof(Edn).IsAssignableFrom(objType))
				return (Edn) o;

			switch (o)
			{
				case Keyword bindName:
					return Edn.NewEKeyword(bindName);
				case Guid guid:
					return Edn.NewEUuid(guid);
				case decimal d128:
					return Edn.NewEDecimal(d128);
				case double d64:
					return Edn.NewEFloat(d64);
				case System.Numerics.BigInteger bigInteger:
					return Edn.NewEBigInt(bigInteger);
				// Both long and int map to EInteger, while float is widened to double and stored
				// as EFloat.
				case Int64 i64:
					return Edn.NewEInteger(i64);
				case int i32:
					return Edn.NewEInteger(i32);
				case float f32:
					return Edn.NewEFloat(f32);
				case string s:
					return Edn.NewEString(s);
				case bool b:
					return Edn.NewEBool(b);
				case DateTime dateTime:
					// A DateTime is stored as the integer that ToEpochTime returns.
					return Edn.NewEInteger(dateTime.ToEpochTime());
				default:
				{
					// HashSet elements are converted one by one, and building the FSharpSet orders
					// them by Edn comparison and drops duplicates.
					if (objType.IsGenericType && objType.GetGenericTypeDefinition() == typeof(HashSet<>))
					{
						var fsharpSetList = new List<Edn>();
						foreach (var element in (IEnumerable) o)
							fsharpSetList.Add(ExtractValueToEdn(element));

						FSharpSet<Edn> fsharpSet = new FSharpSet<Edn>(fsharpSetList);

						return Edn.NewESet(fsharpSet);
					}

					// Arrays keep their element order in an EVector; other enumerables such as
					// List<T> are not matched here and reach the member-map branch below.
					if (objType.IsArray)
					{
						var edns = new List<Edn>();
						foreach (var element in (IEnumerable) o)
							edns.Add(ExtractValueToEdn(element));

						return Edn.NewEVector(edns.ToArray());
					}

					if (objType.IsEnum)
					{
						var enumType = o.GetType();
						// The enum value is widened to long and compared with the raw constant of
						// each public static field, and the first match supplies the keyword; for
						// example, a value of 2 matches the field whose constant is 2.
						long intValue = Convert.ToInt64(o);
						foreach (var (updater, info) in _bindInfoCache.GetBindInfos(enumType, false,
							System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
						{
							if (intValue == Convert.ToInt64(updater.GetRawConstantValue()))
							{
								return BindNameToEKeyword(info.GetBindName());
							}
						}

						// A value that matches no field throws, for example a flags value of 3
						// built from fields 1 and 2.
						throw new KeyNotFoundException($"[fail] can't not found enum field info: {enumType} - {intValue}");
					}
					else
					{
						// Every other type becomes a map from bind-name keyword to converted
						// member value, and members whose value is null are left out of the map.
						var mapList = new List<Tuple<Edn, Edn>>();
						foreach (var (updater, info) in _bindInfoCache.GetBindInfos(objType, false,
							System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
						{
							var key = BindNameToEKeyword(info.GetBindName());
							var value = updater.GetValue(o);

							if (value != null)
							{
								var edn = ExtractValueToEdn(value);
								mapList.Add(new Tuple<Edn, Edn>(key, edn));
							}
						}

						FSharpMap<Edn, Edn> map = new FSharpMap<Edn, Edn>(mapList);
						return Edn.NewEMap(map);
					}
				}
			}
		}

		/// <summary>
		/// A bind name without '/' gives a keyword with no namespace, and "ns/name" gives namespace
		/// ns with name name; a name with two or more slashes, such as "a/b/c", throws
		/// ArgumentException.
		/// </summary>
		private static Edn.EKeyword BindNameToEKeyword(string bindName)
		{
			var splitResult = bindName.Substring(0).Split('/');
			switch (splitResult.Length)
			{
				case 1:
					return Edn.NewEKeyword(new Keyword(null, splitResult[0])) as Edn.EKeyword;
				case 2:
					return Edn.NewEKeyword(new Keyword(splitResult[0], splitResult[1])) as Edn.EKeyword;
			}

			throw new ArgumentException("bindName - " + bindName);
		}

		private object MappingMap(Edn.EMap eMap, Type type)
		{
			// Requires a public parameterless constructor; members whose keyword is absent, or
			// whose converted value is null, keep what the constructor set, and extra map keys are
			// ignored.
			object instance = Activator.CreateInstance(type);
			var value = eMap.Item;

			foreach (var (updater, info) in
				_bindInfoCache.GetBindInfos(type, true,
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			{
				var bindName = info.GetBindName();
				Edn keyword = BindNameToEKeyword(bindName);
				if (value.TryGetValue(keyword, out var edn))
				{
					var memberValue = ExtractValueFromEdn(edn, updater.ValueType);
					if (memberValue != null)
					{
						updater.SetValue(instance, memberValue);
					}
				}
			}

			return instance;
		}

		private object MappingSet(Type[] types, Edn.ESet eSet)
		{
			// Only the first generic argument is used; the values go into a typed array so that
			// the HashSet<T>(IEnumerable<T>) constructor is found, and equal elements collapse
			// into one.
			Type elementType = types[0];
			var values = eSet.Item.Select(x => ExtractValueFromEdn(x, elementType)).ToList();
			Array collection = Array.CreateInstance(elementType, values.Count);
			for (int i = 0; i < values.Count; i++)
			{
				collection.SetValue(values[i], i);
			}

			return Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(elementType), collection);
		}

		private object MappingVector(Type t, IEnumerable<Edn> iter)
		{
			// Element order is kept, and the result is a T[] with the same length as the vector.
			var values = iter.Select(x => ExtractValueFromEdn(x, t)).ToList();
			Array array = Array.CreateInstance(t, values.Count);
			for (int i = 0; i < values.Count; i++)
			{
				array.SetValue(values[i], i);
			}

			return array;
		}

		private object MappingTuple(Edn.EVector eVector, Type type)
		{
			Type[] itemTypes = type.GetGenericArguments();
			// The vector must hold exactly one element per generic argument, so (int, string)
			// needs two; each element is converted to the type at its position and passed to the
			// tuple's constructor.
			if (itemTypes.Length != eVector.Item.Length)
			{
				throw new ParseErrorException(null, type, eVector.ToString(),
					$"can not parse to tuple, count mismatch! input count:{eVector.Item.Length}, tuple count:{itemTypes.Length}");
			}

			object[] items = new object[itemTypes.Length];
			for (int i = 0; i < itemTypes.Length; i++)
			{
				items[i] = ExtractValueFromEdn(eVector.Item[i], itemTypes[i]);
			}

			return Activator.CreateInstance(type, items);
		}

		/// <summary>
		/// A single cache per parser instance, shared by reading and writing.
		/// </summary>
		private readonly BindInfoCache _bindInfoCache = new BindInfoCache();
	}
}
