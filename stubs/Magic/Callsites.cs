// Replacement for the Magic compiler's runtime: call sites that find an instance member by name at run time.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Magic
{
    // Finds a public instance method, or an interface method the target implements (explicit
    // implementations included), by name and argument count; the choice is cached per target type.
    public abstract class CallsiteInstanceMethod
    {
        readonly string name;
        readonly ConcurrentDictionary<(Type, Type, Type), MethodInfo> cache = new ConcurrentDictionary<(Type, Type, Type), MethodInfo>();

        protected CallsiteInstanceMethod(string name) { this.name = name; }

        protected object Call(object target, params object[] args)
        {
            if (target == null) throw new NullReferenceException("Cannot call " + name + " on nil");
            var key = (target.GetType(), args.Length > 0 ? args[0]?.GetType() : null, args.Length > 1 ? args[1]?.GetType() : null);
            var m = cache.GetOrAdd(key, _ => Find(target.GetType(), args));
            if (m == null) throw new MissingMethodException(target.GetType().FullName, name);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        MethodInfo Find(Type t, object[] args)
        {
            bool Fits(MethodInfo m)
            {
                var ps = m.GetParameters();
                if (m.Name != name || ps.Length != args.Length) return false;
                for (int i = 0; i < ps.Length; i++)
                    if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
                return true;
            }
            var own = t.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(Fits).ToList();
            var found = own.Count > 0 ? own : t.GetInterfaces().SelectMany(i => i.GetMethods()).Where(Fits).ToList();
            // Among several matches the one with the most derived return type wins
            // (IPersistentMap.assoc over Associative.assoc).
            return found.FirstOrDefault(m => found.All(o => o.ReturnType.IsAssignableFrom(m.ReturnType)))
                ?? found.FirstOrDefault();
        }
    }

    public class CallsiteInstanceMethod01 : CallsiteInstanceMethod
    {
        public CallsiteInstanceMethod01(string name) : base(name) { }
        public object Invoke(object target, object a0) => Call(target, a0);
    }

    public class CallsiteInstanceMethod02 : CallsiteInstanceMethod
    {
        public CallsiteInstanceMethod02(string name) : base(name) { }
        public object Invoke(object target, object a0, object a1) => Call(target, a0, a1);
    }

    // Reads a field, else a property, else calls a method with no arguments.
    public class CallSiteZeroArityMember
    {
        readonly string name;

        public CallSiteZeroArityMember(string name) { this.name = name; }

        public object Invoke(object o)
        {
            if (o == null) throw new NullReferenceException("Cannot read " + name + " of nil");
            var t = o.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            var f = t.GetField(name, flags);
            if (f != null) return f.GetValue(o);
            var p = t.GetProperty(name, flags);
            if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(o);
            var m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            if (m != null) return m.Invoke(o, null);
            throw new MissingMemberException(t.FullName, name);
        }
    }
}
