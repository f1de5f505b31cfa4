// Replacement for ClojureCLR's clojure.string: join and split.
using System.Text;
using System.Text.RegularExpressions;
using clojure.lang;

namespace clojure.core
{
    public static class Str
    {
        static string Join(object sep, object coll)
        {
            var sb = new StringBuilder();
            for (ISeq s = RT.seq(coll); s != null; s = s.next())
            {
                sb.Append(Core.Str(s.first()));
                if (s.next() != null) sb.Append(Core.Str(sep));
            }
            return sb.ToString();
        }

        // Splits on a regex (or a literal string); without a limit trailing empty parts are dropped.
        static object Split(object s, object re, int limit)
        {
            // A plain string separator is escaped and matched literally here, where
            // clojure.string/split accepts only a regex.
            var regex = re as Regex ?? new Regex(Regex.Escape((string)re));
            string[] parts = limit > 0 ? regex.Split((string)s, limit) : regex.Split((string)s);
            int n = parts.Length;
            if (limit == 0)
                while (n > 0 && parts[n - 1].Length == 0) n--;
            var v = new object[n];
            System.Array.Copy(parts, v, n);
            return PersistentVector.create(v);
        }

        public static void Bind()
        {
            RT.var("clojure.string", "join", new Fn { F1 = coll => Join(null, coll), F2 = Join });
            RT.var("clojure.string", "split", new Fn { F2 = (s, re) => Split(s, re, 0), F3 = (s, re, limit) => Split(s, re, RT.intCast(limit)) });
        }
    }
}
