/*
 * Converts Clojure runtime values such as persistent maps, collections, keywords and Guids into
 * typed .NET objects using reflection. The entry point mapTo<T> calls mapWithType, which handles
 * arrays, HashSet<>, tuples and Dictionary<,> targets and converts their elements recursively;
 * everything else goes to ConvertValue for maps, keywords, Guids and primitive casts. Attributes
 * steer the mapping: IBindInfo renames a member's key and gives it a default,
 * UnknownFieldAttribute marks the enum fallback member, and IInterfaceMapper chooses a concrete
 * class for an interface target. The expFn callback is passed down every call, and a member whose
 * value throws ArgumentException is reported through it with the key, raw value and class type.
 * MappedFieldConverter and SomeOptionFilter turn member descriptions from classFields into
 * (setter, value, key) triples and keep only those that have a setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using clojure.lang;

namespace Nornerio.CoreData.Pattern.Clojure
{
    public static partial class Mapper
    {
        /// <summary>
        /// Returns the map key name and default value for a field or property. The first IBindInfo
        /// attribute, searched with inherit set to true, supplies both; with no attribute the
        /// member's own name and a null default are used, so an unattributed property Title gives
        /// ("Title", null).
        /// </summary>
        public static Tuple<string, object> bindInfo(MemberInfo f){
            object[] customs = f.GetCustomAttributes(typeof(IBindInfo), true);
            if(customs.Length == 0)
                return new Tuple<string, object>(f.Name, null);
            else{
                // Only the first IBindInfo attribute is read, so when a member has several, the
                // order GetCustomAttributes returns decides which one wins.
                IBindInfo binfo = (IBindInfo)customs[0];
                return new Tuple<string, object>(binfo.GetBindName(), binfo.GetDefaultValue());
            }
        }
        /// <summary>
        /// Keys each public static field of the enum, which are its members, to the entry built by
        /// enumEntry. The map is rebuilt on every call, and with duplicate keys MapModule.OfSeq
        /// keeps the last entry.
        /// </summary>
        public static FSharpMap<Keyword, object> buildEnumMap(Type enumType){
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            Tuple<Keyword, object>[] entries = ArrayModule.Map(FuncConvert.FromFunc((FieldInfo f) => enumEntry(enumType, f)), fields);
            return MapModule.OfSeq<Keyword, object>(entries);
        }
        /// <summary>
        /// Finds the value of the first enum member marked with UnknownFieldAttribute.
        /// SeqModule.Find throws KeyNotFoundException when no member is marked, so an unmatched
        /// keyword on such an enum fails rather than returning null.
        /// </summary>
        public static object unknownEnum(Type enumType){
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            return SeqModule.Find(FuncConvert.FromFunc((object o) => !Object.Equals(o, null)),
                                  SeqModule.Map(
                                      FuncConvert.FromFunc((FieldInfo f) => {
                                          object[] unknownFields = f.GetCustomAttributes(typeof(UnknownFieldAttribute), true);
                                          if(unknownFields.Length > 0)
                                              return Enum.ToObject(enumType, f.GetRawConstantValue());
                                          else
                                              return null;
                                      }), fields));
        }
        /// <summary>
        /// Looks the keyword up among the enum's members and otherwise falls back to the unknown
        /// member, so an unrecognised keyword never yields null here.
        /// </summary>
        public static object keywordToEnum(Keyword kw, Type enumType){
            FSharpMap<Keyword, object> map = buildEnumMap(enumType);
            object v;
            if(map.TryGetValue(kw, out v))
                return v;
            return unknownEnum(enumType);
        }
        /// <summary>
        /// Renders a keyword without its colon, keeping the namespace: :color/red becomes
        /// "color/red" and :red becomes "red".
        /// </summary>
        public static string keywordToStr(Keyword kw){
            return Object.Equals(kw.Namespace, null) ? kw.Name : String.Format("{0}/{1}", kw.Namespace, kw.Name);
        }
        /// <summary>
        /// Resolves an interface to a concrete class from its IInterfaceMapper attributes. They are
        /// sorted by ascending priority, each is asked for a type using the map's value under its
        /// id field, and the first non-null type wins. SeqModule.Head throws when there are no
        /// attributes or every mapper returns null.
        /// </summary>
        public static Type interfaceToClassType(Type interfaceType, IPersistentMap map) {
            IEnumerable<object> customs = interfaceType.GetCustomAttributes(typeof(IInterfaceMapper), true);
            return SeqModule.Head(SeqModule.Filter(FuncConvert.FromFunc((Type t) => !Object.Equals(t, null)),
                                                   SeqModule.Map(FuncConvert.FromFunc((IInterfaceMapper mapper) => {
                                                                                          object id = map.valAt(Keyword.intern(mapper.GetIdField()));
                                                                                          string idStr;
                                                                                          // The id value is turned into a string: a keyword
                                                                                          // gives its namespaced name, a missing key gives
                                                                                          // null, and anything else uses ToString. For {:shape
                                                                                          // :circle} with id field "shape", the mapper
                                                                                          // receives "circle".
                                                                                          if (id is Keyword)
                                                                                              idStr = keywordToStr((Keyword)id);
                                                                                          else if (id == null)
                                                                                              idStr = null;
                                                                                          else
                                                                                              idStr = id.ToString();
                                                                                          return mapper.GetExpectedType(idStr);
                                                                                      }),
                                                                 SeqModule.SortBy(FuncConvert.FromFunc((IInterfaceMapper m) => m.GetPriority()), 
                                                                                  SeqModule.Cast<IInterfaceMapper>(customs)))));
        }
        /// <summary>
        /// Describes each public instance field, then each public instance property, as (curried
        /// setter taking the target then the value, member type, keyword key, default). Read-only
        /// properties are still listed; PropertyInfo.SetValue fails only when their setter is
        /// invoked.
        /// </summary>
        public static IEnumerable<Tuple<FSharpFunc<a, FSharpFunc<b, Unit>>, Type, Keyword, object>>
        classFields<a, b>(Type classType){
            return SeqModule.Concat<IEnumerable<Tuple<FSharpFunc<a, FSharpFunc<b, Unit>>, Type, Keyword, object>>, Tuple<FSharpFunc<a, FSharpFunc<b, Unit>>, Type, Keyword, object>>(
                new[]{
                    SeqModule.Map(FuncConvert.FromFunc((FieldInfo f) => {
                        var bInfo = bindInfo(f);
                        var name = bInfo.Item1;
                        var def = bInfo.Item2;
                        // FuncConvert.FromAction turns the two-argument action into a curried F#
                        // function, so callers apply the target object first and the value second.
                        return new Tuple<FSharpFunc<a, FSharpFunc<b, Unit>>, Type, Keyword, object>(
                            FuncConvert.FromAction((a obj, b v) => f.SetValue(obj, v)), f.FieldType, Keyword.intern(name), def);
                        }), 
                          classType.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    ,
                    SeqModule.Map(FuncConvert.FromFunc((PropertyInfo p) => {
                        var bInfo = bindInfo(p);
                        var name = bInfo.Item1;
                        var def = bInfo.Item2;
                        return new Tuple<FSharpFunc<a, FSharpFunc<b, Unit>>, Type, Keyword, object>(
                            FuncConvert.FromAction((a obj, b v) => p.SetValue(obj, v)), p.PropertyType, Keyword.intern(name), def);
                    }), 
                          classType.GetProperties(BindingFlags.Public | BindingFlags.Instance))                    
                });
        }
        //generics
        public static bool isSetType(Type t){
            // Compares the generic definition with HashSet<>, so HashSet<string> matches while
            // non-generic types and other set types such as SortedSet<T> do not.
            if(t.IsGenericType){
                Type tGenericDefinition = t.GetGenericTypeDefinition();
                Type setType = typeof(HashSet<Object>);
                Type genericSetType = setType.GetTypeInfo().IsGenericType ? setType.GetGenericTypeDefinition() : setType;
                return Object.Equals(tGenericDefinition, genericSetType);
            }else
                return false;
        }
        /// <summary>
        /// Matches only Dictionary&lt;,&gt; by generic definition; IDictionary&lt;,&gt; or other
        /// dictionary types return false.
        /// </summary>
        public static bool isDictType(Type t){
            if(t.IsGenericType){
                Type tGenericDefinition = t.GetGenericTypeDefinition();
                Type dictType = typeof(Dictionary<Object, Object>);
                Type genericDictType = dictType.GetTypeInfo().IsGenericType ? dictType.GetGenericTypeDefinition() : dictType;
                return Object.Equals(tGenericDefinition, genericDictType);
            }else
                return false;
        }
        /// <summary>
        /// True when the generic definition is a Tuple or ValueTuple of arity one to eight.
        /// GetGenericTypeDefinition throws InvalidOperationException for a non-generic type, so t
        /// must be generic.
        /// </summary>
        internal static bool IsTupleType(Type t, Unit unitVar) {
            Type genericTDef = t.GetGenericTypeDefinition();
            return Object.Equals(genericTDef, typeof(ValueTuple<Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object, int>).
                                        GetTypeInfo().IsGenericType ? typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object, int>).GetGenericTypeDefinition() : typeof(ValueTuple<Object, Object, Object, Object, Object, Object, Object, int>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object>).GetGenericTypeDefinition() : typeof(Tuple<Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object, Object, Object, Object, Object>)) ||
                     Object.Equals(genericTDef, typeof(Tuple<Object, Object, Object, Object, Object, Object, Object, Object>).
                                        GetTypeInfo().IsGenericType ? typeof(Tuple<Object, Object, Object, Object, Object, Object, Object, Object>).GetGenericTypeDefinition() : typeof(Tuple<Object, Object, Object, Object, Object, Object, Object, Object>));
        }
        /// <summary>
        /// Applies the Clojure runtime cast for long, ulong, int, uint, float, double and bool
        /// targets. Other targets, such as string or short, get the value back unchanged.
        /// RT.booleanCast makes any value other than null or false true.
        /// </summary>
        internal static object CastPrimitive(object cljObj, Type targetType, Unit unitVar) {
            if (Object.Equals(targetType, typeof(long)))
                return RT.longCast(cljObj);
            else if (Object.Equals(targetType, typeof(ulong)))
                return RT.ulongCast(cljObj);
            else if (Object.Equals(targetType, typeof(int)))
                return RT.intCast(cljObj);
            else if (Object.Equals(targetType, typeof(uint)))
                return RT.uintCast(cljObj);
            else if (Object.Equals(targetType, typeof(float)))
                return RT.floatCast(cljObj);
            else if (Object.Equals(targetType, typeof(double)))
                return RT.doubleCast(cljObj);
            else if (Object.Equals(targetType, typeof(bool)))
                return RT.booleanCast(cljObj);
            else
                return cljObj;
        }

        //MAIN
        internal static object ConvertValue(object cljObj, Type targetType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn, Unit unitVar) {
            // Checks maps first: an interface target is first resolved to a concrete class through
            // its attributes, and any other target is used directly, before the map is handed to
            // mapToClass.
            if (cljObj is IPersistentMap && targetType.IsInterface) {
                var map = (IPersistentMap)cljObj;
                return mapToClass(map, interfaceToClassType(targetType, map), expFn);
            } else if (cljObj is IPersistentMap && !targetType.IsInterface) {
                var map = (IPersistentMap)cljObj;
                return mapToClass(map, targetType, expFn);
            } else if (cljObj is Keyword && targetType.IsEnum) {
                var kw = (Keyword)cljObj;
                return keywordToEnum(kw, targetType);
            } else if (cljObj is Keyword && Object.Equals(targetType, typeof(string))) {
                var kw = (Keyword)cljObj;
                return keywordToStr(kw);
            } else if (cljObj is Guid) {
                var g = (Guid)cljObj;
                if (Object.Equals(targetType, typeof(string)))
                {
                    g = (Guid)cljObj;
                    return g.ToString();
                }
            }
            return CastPrimitive(cljObj, targetType, null);
        }
        /// <summary>
        /// Collection targets are checked before ConvertValue. A Clojure map also counts as an
        /// IPersistentCollection, so a map bound for an array is turned into an array, while a map
        /// bound for Dictionary&lt;,&gt; falls past the set and tuple checks to mapToDict.
        /// </summary>
        public static object mapWithType(object cljObj, Type targetType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            if (cljObj is IPersistentCollection && targetType.IsArray) {
                var coll = (IPersistentCollection)cljObj;
                return collToTypedArray(coll, targetType, expFn);
            } else if (cljObj is IPersistentCollection && isSetType(targetType)) {
                var coll = (IPersistentCollection)cljObj;
                return collToTypedSet(coll, targetType, expFn);
            } else if (cljObj is IPersistentCollection && isTupleType(targetType)) {
                var coll = (IPersistentCollection)cljObj;
                return collToTuple(coll, targetType, expFn);
            } else if (cljObj is IPersistentMap && isDictType(targetType)) {
                var map = (IPersistentMap)cljObj;
                return mapToDict(map, targetType, expFn);
            }
            return ConvertValue(cljObj, targetType, expFn, null);
        }
        /// <summary>
        /// Creates an array whose element type is arrayType, sized by coll.count(), and fills it in
        /// seq order. Each element is converted recursively to the type elementTypes returns for
        /// its index. For example, [1 2] with a constant int type gives int[] {1, 2}; tuples pass
        /// per-position types instead.
        /// </summary>
        public static Array collToArray(IPersistentCollection coll, Type arrayType, FSharpFunc<int, Type> elementTypes, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var array = Array.CreateInstance(arrayType, coll.count());
            var e = new SeqEnumerator(coll.seq());
            int i = 0;
            while (e.MoveNext()) {
                array.SetValue(mapWithType(e.Current, elementTypes.Invoke(i), expFn), i);
                i++;
            }
            return array;
        }
        /// <summary>
        /// Takes the element type from the set's first generic argument, builds a typed array, and
        /// passes it to the set constructor, which collapses duplicate converted elements; #{1 2}
        /// to HashSet&lt;long&gt; yields {1, 2}.
        /// </summary>
        public static object collToTypedSet(IPersistentCollection coll, Type setType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var eType = setType.GenericTypeArguments[0];
            return Activator.CreateInstance(setType, collToArray(coll, eType, FuncConvert.FromFunc((int index) => eType), expFn));
        }
        /// <summary>
        /// The collection size must equal the tuple's generic arity, otherwise an exception names
        /// both counts. An object[] is built so each position can hold its own converted type, and
        /// its items become the constructor arguments: [1 "a"] to Tuple&lt;int, string&gt; becomes
        /// Tuple(1, "a").
        /// </summary>
        public static object collToTuple(IPersistentCollection coll, Type tupleType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            var eTypes = tupleType.GetGenericArguments();
            if(eTypes.Length != coll.count())
                throw new Exception(string.Format("coll count = {0} but tuple length = {1}", coll.count(), eTypes.Length));
            return Activator.CreateInstance(tupleType, (object[])collToArray(coll, typeof(object), FuncConvert.FromFunc((int i) => eTypes[i]), expFn));
        }
        /// <summary>
        /// Converts to typeof(T) and unboxes the result as T, so a value that does not match T
        /// fails here.
        /// </summary>
        public static T mapTo<T>(object cljObj, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
            return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<T>(mapWithType(cljObj, typeof(T), expFn));
        }

        /// <summary>
        /// Predicate that keeps triples whose setter option is Some. F# represents None as null, so
        /// the null test detects members that have nothing to set. The shared Instance can be
        /// reused because the class holds no state.
        /// </summary>
        internal sealed class SomeOptionFilter : FSharpFunc<Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword>, bool> {
            internal static readonly SomeOptionFilter Instance = new SomeOptionFilter();
            internal SomeOptionFilter() {
            }
            public override bool Invoke(Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword> tupledArg) {
                return tupledArg.Item1 != null;
            }
        }

        /// <summary>
        /// Maps one classFields description to (setter option, value, key) for a given source map.
        /// It keeps the map, the target class and expFn so the values can be converted and failures
        /// reported.
        /// </summary>
        internal sealed class MappedFieldConverter : FSharpFunc<Tuple<FSharpFunc<object, FSharpFunc<object, Unit>>, Type, Keyword, object>, Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword>> {
            public IPersistentMap map;
            public Type classType;
            public FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn;
            internal MappedFieldConverter(IPersistentMap map, Type classType, FSharpFunc<ArgumentException, FSharpFunc<Keyword, FSharpFunc<object, FSharpFunc<Type, Unit>>>> expFn) {
                this.map = map;
                this.classType = classType;
                this.expFn = expFn;
            }
            public override Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword> Invoke(Tuple<FSharpFunc<object, FSharpFunc<object, Unit>>, Type, Keyword, object> field) {
                var setter = field.Item1;
                var fieldType = field.Item2;
                var key = field.Item3;
                var defaultValue = field.Item4;
                object value = map.valAt(key);
                // A key present with a nil value is treated as missing, so the default is used
                // instead.
                if (map.containsKey(key) && !Object.Equals(value, null)) {
                    object mapped;
                    // Only ArgumentException is caught; other exceptions thrown during conversion
                    // propagate out of Invoke.
                    try {
                        mapped = mapWithType(value, fieldType, expFn);
                    } catch (ArgumentException ex) {
                        // Calls the curried expFn with the exception, the key, the raw value and
                        // the class type, then keeps the setter as Some with a null value, so the
                        // member is still assigned null.
                        FSharpFunc<ArgumentException, Keyword>.InvokeFast<object, Type, Unit>(expFn, ex, key, value, classType);
                        mapped = null;
                    }
                    return new Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword>(FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>.Some(setter), mapped, key);
                }
                // The IBindInfo default is used when the key is missing or nil; with no default
                // the setter is None, SomeOptionFilter drops the triple, and the member is left
                // untouched.
                if (!Object.Equals(defaultValue, null))
                    return new Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword>(FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>.Some(setter), defaultValue, key);
                return new Tuple<FSharpOption<FSharpFunc<object, FSharpFunc<object, Unit>>>, object, Keyword>(null, null, key);
            }
        }
    }
}
