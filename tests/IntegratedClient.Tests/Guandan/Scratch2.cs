using System;
using System.Linq;
using clojure.lang;
using Xunit;
using Xunit.Abstractions;

namespace IntegratedClient.Tests.Guandan
{
    public class Scratch2
    {
        readonly ITestOutputHelper o;
        public Scratch2(ITestOutputHelper o) { this.o = o; }
        static Keyword K(string n) => Keyword.intern(null, n);
        static IFn G(string n) => (IFn)RT.var("norsavel.game-protocols.game", n).getRawRoot();
        string P(object x) { var s = RT.printString(x); return s.Substring(0, Math.Min(700, s.Length)); }

        [Fact]
        public void Run()
        {
            NamespaceInitializers.Register();
            RT.var("clojure.core", "require").invoke(Symbol.intern("nornerio.gd-api"));
            var game = G("setup-game").invoke(RT.mapUniqueKeys(K("type"), K("gd"), K("rules"), RT.mapUniqueKeys(K("fast-robot?"), true)));
            for (int i = 0; i < 3; i++) game = G("-advance").invoke(game, G("-robot-move").invoke(game, RT.first(RT.first(RT.seq(G("-next-acts").invoke(game)))), null));
            // seat 1 follows the lead
            var pos = RT.first(RT.first(RT.seq(G("-next-acts").invoke(game))));
            o.WriteLine("pos " + pos + " onturn " + P(G("-on-turn-moves").invoke(game)));
            var pm = G("-possible-moves").invoke(game, pos);
            o.WriteLine("possible " + RT.count(pm) + " " + P(pm));
            var hand = G("-cards").invoke(game, RT.mapUniqueKeys(K("type"), K("hand"), K("pos"), pos));
            var two = RT.vector(RT.nth(hand, 20), RT.nth(hand, 21));
            o.WriteLine("inst " + P(G("-instantiate-moves").invoke(game, pm, RT.vector(RT.nth(hand, 26)))));
            o.WriteLine("combi-types " + P(G("-combi-types").invoke(game, two)));
            o.WriteLine("moves-from " + RT.count(G("-moves-from").invoke(game, hand)));
            o.WriteLine("hide " + P(K("players").invoke(K("state").invoke(G("-hide-others-hand-cards").invoke(game, 0L)))));
            o.WriteLine("score " + P(G("-score").invoke(game)));
        }
    }
}
