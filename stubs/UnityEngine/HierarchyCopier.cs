// Stand-in for UnityEngine: what Object.Instantiate copies of a GameObject hierarchy. Fields are copied as Unity
// saves them: a script's public and [SerializeField] fields of savable types (numbers, strings, enums, the engine's
// structs, object references, arrays and lists of these, [Serializable] classes); the stand-ins' own components
// keep their state in value, string and object-reference fields, which are copied. References to objects inside
// the copied hierarchy point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class HierarchyCopier
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Copy(GameObject original, Transform parent, bool worldPositionStays, out Dictionary<Object, Object> copies)
        {
            copies = new Dictionary<Object, Object>();
            var root = CopyTree(original, null, copies);
            root.name = original.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component c && !(pair.Key is Transform && !(pair.Key is RectTransform)))
                    CopyFields(c, (Component)pair.Value, copies);
            if (parent != null)
                root.transform.SetParent(parent, worldPositionStays);
            else
            {
                root.transform.position = original.transform.position;
                root.transform.rotation = original.transform.rotation;
                StandInPlayer.Refresh(root);
            }
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(original.name) { activeSelfFlag = original.activeSelfFlag };
            copies[original] = go;
            foreach (var c in original.components)
            {
                var copy = c is Transform && !(c is RectTransform) ? go.transform : go.AttachComponent(c.GetType());
                if (copy is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                copies[c] = copy;
            }
            var t = go.transform;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            if (parent != null)
            {
                StandInPlayer.RemoveRoot(go);
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            foreach (Transform child in original.transform)
                CopyTree(child.gameObject, t, copies);
            return go;
        }

        static bool IsStandIn(Type t) => t.Assembly == typeof(Object).Assembly;

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                CopyDeclaredFields(t, from, to, copies, 0);
        }

        static void CopyDeclaredFields(Type t, object from, object to, Dictionary<Object, Object> copies, int depth)
        {
            foreach (var f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || f.IsNotSerialized) continue;
                var standIn = IsStandIn(t);
                if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    CopyEvent(f, from, to, copies);
                    continue;
                }
                if (!Savable(f.FieldType, standIn)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, copies, depth));
            }
        }

        /// <summary>An event keeps its persistent calls, pointed at the copies; the listeners added in code stay behind.</summary>
        static void CopyEvent(FieldInfo f, object from, object to, Dictionary<Object, Object> copies)
        {
            if (!(f.GetValue(from) is Events.UnityEventBase source)) return;
            var copy = f.GetValue(to) as Events.UnityEventBase ?? (Events.UnityEventBase)Activator.CreateInstance(source.GetType());
            copy.CopyPersistentCalls(source, o => o != null && copies.TryGetValue(o, out var c) ? c : o);
            f.SetValue(to, copy);
        }

        /// <summary>Whether a field of the type is saved; the stand-ins' own fields are saved only when they
        /// hold values, strings or object references.</summary>
        static bool Savable(Type type, bool standIn)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (standIn) return type.IsValueType && !type.IsGenericType;
            // An array or list of lists passes here, because the element type is checked as if it
            // were a top-level field. Unity's serializer does not save a collection nested
            // directly in another, so Unity's Instantiate does not copy such a field.
            if (type.IsArray) return type.GetArrayRank() == 1 && Savable(type.GetElementType(), false);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Savable(type.GetGenericArguments()[0], false);
            if (type.IsValueType && IsStandIn(type)) return true;
            return type.IsSerializable && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface
                   && type != typeof(object) && !type.IsAbstract;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> copies, int depth)
        {
            switch (value)
            {
                // A null stays null here. Unity's serializer cannot keep null in an array, List or
                // [Serializable] class field, so Unity's clone gets an empty collection or a new
                // default instance instead.
                case null: return null;
                case Object o: return copies.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array a:
                    var elem = type.GetElementType();
                    var array = Array.CreateInstance(elem, a.Length);
                    for (var i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), elem, copies, depth), i);
                    return array;
                case IList list when type.IsGenericType:
                    var item = type.GetGenericArguments()[0];
                    var newList = (IList)Activator.CreateInstance(type);
                    foreach (var v in list) newList.Add(CopyValue(v, item, copies, depth));
                    return newList;
            }
            if (type.IsPrimitive || type.IsEnum || IsStandIn(type) || depth >= 10) return value;
            // A [Serializable] class or struct of the program: a copy of its saved fields.
            var obj = Activator.CreateInstance(value.GetType(), true);
            for (var t = value.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                CopyDeclaredFields(t, value, obj, copies, depth + 1);
            return obj;
        }
    }
}
