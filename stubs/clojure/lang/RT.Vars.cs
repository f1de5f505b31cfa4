// Replacement for ClojureCLR's clojure.lang: RT's var half (var lookup, the library bootstrap, the namespace initializer table).
using System;
using System.Collections.Generic;

namespace clojure.lang
{
    public static partial class RT
    {
        // Namespace name -> the initializer that loads it; require runs it. The program fills this.
        public static readonly Dictionary<string, Action> NamespaceInitializers = new Dictionary<string, Action>();

        // clojure.core/*ns*, the current namespace.
        public static readonly Var CurrentNSVar;

        // Binds every library var, so the library is there as soon as RT is first used.
        static RT()
        {
            CurrentNSVar = var("clojure.core", "*ns*");
            CurrentNSVar.bindRoot(Namespace.findOrCreate(Symbol.intern(null, "user")));
            clojure.core.Core.Bind();
            clojure.core.Str.Bind();
            clojure.core.Set.Bind();
            clojure.core.Walk.Bind();
            clojure.core.Edn.Bind();
            clojure.core.Datafy.Bind();
            clojure.core.Spec.Bind();
            clojure.core.Generators.Bind();
            robertluo.fun_map.FunMapLib.Bind();
        }

        // The var ns/name, created unbound (with its namespace) when it does not exist yet.
        public static Var var(string ns, string name) =>
            Namespace.findOrCreate(Symbol.intern(null, ns)).intern(Symbol.intern(null, name));

        public static Var var(string ns, string name, object init)
        {
            Var v = var(ns, name);
            v.bindRoot(init);
            return v;
        }
    }
}
