using System;
using System.Linq;
using clojure.lang;
using Xunit;
using Xunit.Abstractions;

namespace IntegratedClient.Tests.Guandan
{
    public class Scratch
    {
        readonly ITestOutputHelper o;
        public Scratch(ITestOutputHelper o) { this.o = o; }
        static Keyword K(string n) => Keyword.intern(null, n);
        static int id;
        static object C(string s) => RT.mapUniqueKeys(K("id"), (long)(id++), K("suit"), K(s.Substring(0, 1)), K("num"), K(s.Substring(1)));
        static object Cards(string s) => PersistentVector.create(s.Split(' ').Select(C).ToArray());
        static IFn V(string ns, string n) => (IFn)RT.var(ns, n).getRawRoot();

        [Fact]
        public void Run()
        {
            NamespaceInitializers.Register();
            RT.var("clojure.core", "require").invoke(Symbol.intern("nornerio.gd.combination"));
            var types = RT.vector(K("pass"), K("single"), K("pair"), K("triple"), K("full-house"), K("straight"), K("connected-pairs"), K("connected-triples"), K("bomb"), K("straight-flush"), K("king-bomb"));
            var rules = RT.mapUniqueKeys(K("level-card-num"), K("7"), K("legal-combi-types"), types);
            foreach (var s in new[] { "s3 d4 c5 h6 s7", "h7 s3 s4 s5 s6", "s7 s7", "h7 h7", "h7 s5", "s3 s3 d4 d4 c5 c5", "sa sa s2 s2 d3 d3", "sk sk hk sa ca da", "s9 s9 s9 d8 d8", "s9 s9 s9 s9 h7", "jb jb jr jr", "jr", "s3 s5", "h7 h7 s5 s5 s5 s5" })
            {
                var combis = V("nornerio.gd.combination", "cards->combis").invoke(rules, Cards(s));
                o.WriteLine(s + " => " + string.Join(" | ", ((System.Collections.IEnumerable)combis).Cast<object>().Select(c => RT.printString(K("type").invoke(c)) + RT.printString(K("strength").invoke(c)) + RT.printString(K("replace").invoke(c)))));
            }
            var hand = Cards("s3 s3 d4 h5 c6 s7 h7 s8 s9 st jb jr sa da");
            var found = (System.Collections.IEnumerable)V("nornerio.gd.combination", "find-combis").invoke(rules, hand, types);
            o.WriteLine("find-combis: " + found.Cast<object>().Count());
            var matches = (System.Collections.IEnumerable)V("nornerio.gd.combination", "find-combi-matches").invoke(rules, hand);
            foreach (var m in matches.Cast<object>().Take(10)) o.WriteLine(RT.printString(m));
            o.WriteLine(RT.printString(V("nornerio.gd.combination", "sort-cards").invoke(hand, false, K("7"))));
        }
    }
}
