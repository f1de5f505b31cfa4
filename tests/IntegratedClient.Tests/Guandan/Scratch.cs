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
        static IFn V(string ns, string n) => (IFn)RT.var(ns, n).getRawRoot();

        [Fact]
        public void Run()
        {
            NamespaceInitializers.Register();
            RT.var("clojure.core", "require").invoke(Symbol.intern("nornerio.gd-api"));
            object progress = null;
            var acts = new System.Collections.Generic.Dictionary<string,int>();
            for (int g = 0; g < 12; g++)
            {
                var game = V("norsavel.game-protocols.game", "setup-game").invoke(RT.mapUniqueKeys(K("type"), K("gd"), K("rules"), RT.mapUniqueKeys(K("progress"), progress, K("fast-robot?"), g % 3 == 0)));
                int step = 0;
                for (; step < 3000 && !RT.booleanCast(V("norsavel.game-protocols.game", "-end?").invoke(game)); step++)
                {
                    var nextActs = V("norsavel.game-protocols.game", "-next-acts").invoke(game);
                    var pos = RT.first(RT.first(RT.seq(nextActs)));
                    var move = V("norsavel.game-protocols.game", "-robot-move").invoke(game, pos, null);
                    var a = K("act").invoke(move).ToString() + (K("combi-type").invoke(move) is object ct ? RT.printString(K("combi-type").invoke(ct)) : "");
                    acts[a] = acts.TryGetValue(a, out int c) ? c + 1 : 1;
                    if (g < 2 && step < 12) o.WriteLine(RT.printString(move).Substring(0, Math.Min(300, RT.printString(move).Length)));
                    game = V("norsavel.game-protocols.game", "-advance").invoke(game, move);
                    V("norsavel.game-protocols.game", "-on-turn-moves").invoke(game);
                    V("norsavel.game-protocols.game", "-possible-moves").invoke(game, RT.first(RT.first(RT.seq(V("norsavel.game-protocols.game", "-next-acts").invoke(game)))));
                }
                var summary = V("norsavel.game-protocols.game", "-summary").invoke(game);
                var fin = K("final").invoke(summary);
                o.WriteLine(g + " steps " + step + " " + RT.printString(RT.dissoc(fin, K("players"))));
                progress = K("next-progress").invoke(K("upgrade").invoke(fin));
            }
            foreach (var kv in acts.OrderBy(x => x.Key)) o.WriteLine(kv.Key + " " + kv.Value);
        }
    }
}
