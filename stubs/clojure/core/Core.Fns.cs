// Replacement for ClojureCLR's clojure.core: predicates, numbers, strings, exceptions and fns of fns.
using System;
using System.Globalization;
using System.Text;
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        // str of one value: "" for nil, invariant-culture numbers, printed form of collections.
        internal static string Str(object x) =>
            x == null ? "" : x is string s ? s : x is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : x.ToString();

        static object Fold(object[] args, Func<object, object, object> f)
        {
            object acc = args[0];
            for (int i = 1; i < args.Length; i++) acc = f(acc, args[i]);
            return acc;
        }

        // True when every neighbouring pair satisfies test.
        static object Chain(object[] args, Func<object, object, bool> test)
        {
            for (int i = 1; i < args.Length; i++)
                if (!test(args[i - 1], args[i])) return False;
            return True;
        }

        static Fn Compare(Func<object, object, bool> test) =>
            new Fn { F1 = _ => True, F2 = (x, y) => B(test(x, y)), V = args => Chain(args, test) };

        static object Name(object x) =>
            x is string s ? s : x is Keyword k ? k.Name : x is Symbol sym ? sym.Name : throw new InvalidCastException("Doesn't support name: " + x?.GetType());

        static object Keyword1(object x) =>
            x is Keyword ? x : x is Symbol sym ? Keyword.intern(sym) : x is string s ? Keyword.intern(s) : null;

        static void BindFns()
        {
            D("=", new Fn { F1 = _ => True, F2 = (x, y) => B(Util.equiv(x, y)), V = args => Chain(args, Util.equiv) });
            D("not=", new Fn { F1 = _ => False, F2 = (x, y) => B(!Util.equiv(x, y)), V = args => B(!T(Chain(args, Util.equiv))) });
            D("identical?", new Fn { F2 = (x, y) => B(Util.identical(x, y)) });
            D("not", new Fn { F1 = x => B(!T(x)) });
            D("nil?", new Fn { F1 = x => B(x == null) });
            D("some?", new Fn { F1 = x => B(x != null) });
            D("any?", new Fn { F1 = _ => True });
            D("map?", new Fn { F1 = x => B(x is IPersistentMap) });
            D("vector?", new Fn { F1 = x => B(x is IPersistentVector) });
            D("coll?", new Fn { F1 = x => B(x is IPersistentCollection) });
            D("sequential?", new Fn { F1 = x => B(x is Sequential) });
            D("record?", new Fn { F1 = x => B(x is IRecord) });
            D("keyword?", new Fn { F1 = x => B(x is Keyword) });
            D("string?", new Fn { F1 = x => B(x is string) });
            D("number?", new Fn { F1 = x => B(Numbers.IsNumber(x)) });
            D("instance?", new Fn { F2 = (c, x) => B(((Type)c).IsInstanceOfType(x)) });
            D("neg?", new Fn { F1 = x => B(Numbers.isNeg(x)) });
            D("class", new Fn { F1 = x => x?.GetType() });
            D("identity", new Fn { F1 = x => x });

            D("+", new Fn { F0 = () => 0L, F1 = x => x, F2 = Numbers.add, V = args => Fold(args, Numbers.add) });
            D("-", new Fn { F1 = Numbers.minus, F2 = Numbers.minus, V = args => Fold(args, Numbers.minus) });
            D("*", new Fn { F0 = () => 1L, F1 = x => x, F2 = Numbers.multiply, V = args => Fold(args, Numbers.multiply) });
            D("/", new Fn { F1 = x => Numbers.divide(1L, x), F2 = Numbers.divide, V = args => Fold(args, Numbers.divide) });
            D("<", Compare(Numbers.lt));
            D(">", Compare(Numbers.gt));
            D("<=", Compare(Numbers.lte));
            D(">=", Compare(Numbers.gte));
            D("max", new Fn { F1 = x => x, F2 = Numbers.max, V = args => Fold(args, Numbers.max) });
            D("min", new Fn { F1 = x => x, F2 = Numbers.min, V = args => Fold(args, Numbers.min) });
            D("inc", new Fn { F1 = Numbers.inc });
            D("dec", new Fn { F1 = Numbers.dec });
            D("unchecked-inc", new Fn { F1 = x => Util.isInteger(x) ? unchecked(RT.longCast(x) + 1) : Numbers.inc(x) });
            D("int", new Fn { F1 = x => x is char c ? (int)c : RT.intCast(x) });

            D("name", new Fn { F1 = Name });
            D("namespace", new Fn { F1 = x => x is Keyword k ? k.Namespace : ((Symbol)x).Namespace });
            D("keyword", new Fn { F1 = Keyword1, F2 = (ns, n) => Keyword.intern((string)ns, (string)n) });
            D("str", new Fn
            {
                F0 = () => "",
                F1 = Str,
                V = args =>
                {
                    var sb = new StringBuilder();
                    foreach (var a in args) sb.Append(Str(a));
                    return sb.ToString();
                },
            });
            D("pr-str", new Fn
            {
                F0 = () => "",
                F1 = x => RT.printString(x),
                V = args => string.Join(" ", Array.ConvertAll(args, RT.printString)),
            });
            D("ex-info", new Fn
            {
                F2 = (msg, data) => new ExceptionInfo((string)msg, (IPersistentMap)data),
                F3 = (msg, data, cause) => new ExceptionInfo((string)msg, (IPersistentMap)data, (Exception)cause),
            });
            D("ex-data", new Fn { F1 = e => (e as ExceptionInfo)?.getData() });

            D("apply", new Fn
            {
                F2 = (f, args) => F(f).applyTo(RT.seq(args)),
                V = args =>
                {
                    // The last argument is a collection spread into the call.
                    ISeq spread = RT.seq(args[args.Length - 1]);
                    for (int i = args.Length - 2; i >= 1; i--) spread = RT.cons(args[i], spread);
                    return F(args[0]).applyTo(spread);
                },
            });
            D("partial", new Fn
            {
                F1 = f => f,
                V = args => new Fn
                {
                    V = more =>
                    {
                        ISeq s = ArraySeq.create(more);
                        for (int i = args.Length - 1; i >= 1; i--) s = RT.cons(args[i], s);
                        return F(args[0]).applyTo(s);
                    },
                },
            });
            D("comp", new Fn
            {
                F0 = () => new Fn { F1 = x => x },
                F1 = f => f,
                V = fs => new Fn
                {
                    V = args =>
                    {
                        object ret = F(fs[fs.Length - 1]).applyTo(ArraySeq.create(args));
                        for (int i = fs.Length - 2; i >= 0; i--) ret = F(fs[i]).invoke(ret);
                        return ret;
                    },
                },
            });
            D("constantly", new Fn { F1 = x => new Fn { V = _ => x } });
            D("juxt", new Fn
            {
                V = fs => new Fn { V = args => PersistentVector.create(Array.ConvertAll(fs, f => F(f).applyTo(ArraySeq.create(args)))) },
            });
            D("reduce", new Fn
            {
                F2 = (f, coll) =>
                {
                    ISeq s = RT.seq(coll);
                    return s == null ? F(f).invoke() : Reduce(F(f), s.first(), s.next());
                },
                F3 = (f, init, coll) => Reduce(F(f), init, coll),
            });
        }
    }
}
