// Stand-in for UnityEngine: the base of every engine object. A destroyed object compares equal to null, as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => instanceId;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            StandInPlayer.QueueDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            StandInPlayer.DestroyNow(obj);
        }

        /// <summary>Keeps the target's root object when scenes unload.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneHandle = 0;
        }

        /// <summary>A copy of the object; for a GameObject or component, of its whole hierarchy, with the
        /// references inside it pointing at the copies. Awake and OnEnable run on the copy once it is placed.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, true);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Copy(original, parent, worldPositionStays);

        public static Object Instantiate(Object original) => Copy(original, null, true);

        static Object Copy(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go:
                    return HierarchyCopier.Copy(go, parent, worldPositionStays, out _);
                case Component c:
                    HierarchyCopier.Copy(c.gameObject, parent, worldPositionStays, out var copies);
                    return copies[c];
                default:
                    var copy = (Object)original.MemberwiseClone();
                    copy.instanceId = ++nextId;
                    return copy;
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => instanceId;

        public override string ToString() => $"{name} ({GetType().FullName})";
    }
}
