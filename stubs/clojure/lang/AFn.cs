// Replacement for ClojureCLR's clojure.lang: AFn, the base of every function object, and ArityException.
using System;
using System.Collections;

namespace clojure.lang
{
    public class ArityException : ArgumentException
    {
        public readonly int Actual;
        public readonly string Name;

        public ArityException(int actual, string name)
            : base("Wrong number of args (" + actual + ") passed to: " + name)
        {
            Actual = actual;
            Name = name;
        }
    }

    public abstract class AFn : IFn, IComparer
    {
        public virtual object invoke() => throwArity(0);
        public virtual object invoke(object a1) => throwArity(1);
        public virtual object invoke(object a1, object a2) => throwArity(2);
        public virtual object invoke(object a1, object a2, object a3) => throwArity(3);
        public virtual object invoke(object a1, object a2, object a3, object a4) => throwArity(4);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5) => throwArity(5);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => throwArity(6);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => throwArity(7);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => throwArity(8);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => throwArity(9);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => throwArity(10);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => throwArity(11);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => throwArity(12);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => throwArity(13);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => throwArity(14);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => throwArity(15);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => throwArity(16);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => throwArity(17);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => throwArity(18);
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => throwArity(19);
        /// <summary>
        /// There is no overload past twenty arguments here; ClojureCLR's AFn has a twenty-first one
        /// that takes the remaining arguments as a params array.
        /// </summary>
        public virtual object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => throwArity(20);

        public virtual object applyTo(ISeq args) => applyToHelper(this, args);

        public virtual bool HasArity(int arity) => false;

        public object throwArity(int n) => throw new ArityException(n, GetType().FullName);

        public static object applyToHelper(IFn f, ISeq s)
        {
            switch (RT.boundedLength(s, 20))
            {
                case 0: return f.invoke();
                case 1: return f.invoke(s.first());
                case 2: return f.invoke(s.first(), (s = s.next()).first());
                case 3: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first());
                case 4: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 5: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 6: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 7: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 8: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 9: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 10: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 11: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 12: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 13: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 14: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 15: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 16: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 17: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 18: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 19: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                case 20: return f.invoke(s.first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first(), (s = s.next()).first());
                // Past twenty arguments this throws an ArityException whose count stops at 21.
                // ClojureCLR's applyToHelper instead passes the remainder as an array to its
                // twenty-first invoke overload.
                default: throw new ArityException(RT.boundedLength(s, 21), f.GetType().FullName);
            }
        }

        // A fn returning a bool is a "less than" predicate; otherwise its number result is the order.
        public virtual int Compare(object x, object y)
        {
            object o = invoke(x, y);
            if (o is bool b)
            {
                if (b) return -1;
                return RT.booleanCast(invoke(y, x)) ? 1 : 0;
            }
            return RT.intCast(o);
        }
    }
}
