// Replacement for ClojureCLR's clojure.set: subset?.
using clojure.lang;

namespace clojure.core
{
    public static class Set
    {
        static bool Subset(object set1, object set2)
        {
            if (RT.count(set1) > RT.count(set2)) return false;
            for (ISeq s = RT.seq(set1); s != null; s = s.next())
                if (!RT.booleanCast(RT.contains(set2, s.first()))) return false;
            return true;
        }

        public static void Bind() => RT.var("clojure.set", "subset?", new Fn { F2 = (a, b) => Subset(a, b) });
    }
}
