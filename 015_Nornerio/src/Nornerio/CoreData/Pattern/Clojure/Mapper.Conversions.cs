using System;
using System.Collections;
using System.Reflection;
using Microsoft.FSharp.Core;
using clojure.lang;

namespace Nornerio.CoreData.Pattern.Clojure
{
    public static partial class Mapper
    {
        /// <summary>
        /// The member's bind name as a keyword ("suit/spade" gives :suit/spade) with its value.
        /// </summary>
        public static Tuple<Keyword, object> enumEntry(Type enumType, FieldInfo f) {
            return new Tuple<Keyword, object>(Keyword.intern(bindInfo(f).Item1), Enum.ToObject(enumType, f.GetRawConstantValue()));
        }

        public static bool isTupleType(Type t) {
            return t.IsGenericType && IsTupleType(t, null);
        }

        public static Array collToTypedArray(IPersistentCollection coll, Type arrayType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var eType = arrayType.GetElementType();
            return collToArray(coll, eType, FuncConvert.FromFunc((int i) => eType), expFn);
        }

        /// <summary>
        /// Keys and values are each mapped to the dictionary's type arguments, so keyword keys
        /// become their "ns/name" text for string keys.
        /// </summary>
        public static object mapToDict(IPersistentMap map, Type dictType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var types = dictType.GetGenericArguments();
            var dict = (IDictionary)Activator.CreateInstance(dictType);
            var e = new SeqEnumerator(map.seq());
            while (e.MoveNext()) {
                var entry = (IMapEntry)e.Current;
                dict[mapWithType(entry.key(), types[0], expFn)] = mapWithType(entry.val(), types[1], expFn);
            }
            return dict;
        }

        /// <summary>
        /// Fills a new instance member by member through MappedFieldConverter; a value the member
        /// cannot hold goes to expFn like a conversion error, and the other members still fill.
        /// </summary>
        public static object mapToClass(IPersistentMap map, Type classType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var instance = Activator.CreateInstance(classType);
            var converter = new MappedFieldConverter(map, classType, expFn);
            foreach (var field in classFields<object, object>(classType)) {
                var mapped = converter.Invoke(field);
                if (!SomeOptionFilter.Instance.Invoke(mapped))
                    continue;
                try {
                    FSharpFunc<object, object>.InvokeFast(mapped.Item1.Value, instance, mapped.Item2);
                } catch (ArgumentException ex) {
                    FSharpFunc<ArgumentException, Keyword>.InvokeFast<object, Type, Unit>(expFn, ex, mapped.Item3, map.valAt(mapped.Item3), classType);
                }
            }
            return instance;
        }
    }
}
