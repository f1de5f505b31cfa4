// Stand-in for UnityEngine.Events: serializable events, here plain listener lists, and the persistent calls a scene
// saves with an event (a public method of an object, by name, with the argument set in the scene, if any), which a
// copy of the object's hierarchy keeps, pointed at the copies (Object.Instantiate).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        readonly List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        /// <summary>Removes the listeners added in code; the persistent calls stay, as in Unity.</summary>
        public abstract void RemoveAllListeners();

        /// <summary>Saves a call of the target's public method (with the argument, or with the event's when none is
        /// given), as a scene wires an event in the editor.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistent.Add((target, methodName, argument));

        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (var (target, name, argument) in persistent.ToArray())
            {
                if (target == null) continue;
                var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .First(m => m.Name == name && m.GetParameters().Length == (argument != null ? 1 : eventArgs.Length));
                method.Invoke(target, argument != null ? new[] { argument } : eventArgs);
            }
        }

        internal void CopyPersistentCalls(UnityEventBase from, Func<Object, Object> copyOf)
        {
            persistent.Clear();
            persistent.AddRange(from.persistent.Select(p => (copyOf(p.target), p.method, p.argument)));
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public override void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (var l in listeners.ToArray()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public override void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }
}
