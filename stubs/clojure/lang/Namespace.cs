// Replacement for ClojureCLR's clojure.lang: Namespace, a named table of vars.
using System;
using System.Collections.Concurrent;

namespace clojure.lang
{
    public class Namespace : AReference
    {
        static readonly ConcurrentDictionary<string, Namespace> namespaces = new ConcurrentDictionary<string, Namespace>();

        public readonly Symbol Name;
        readonly ConcurrentDictionary<string, Var> vars = new ConcurrentDictionary<string, Var>();

        Namespace(Symbol name) : base(name is IMeta m ? m.meta() : null) { Name = name; }

        public override string ToString() => Name.ToString();

        public static Namespace findOrCreate(Symbol name) => namespaces.GetOrAdd(name.ToString(), _ => new Namespace(name));

        public static Namespace find(Symbol name) => namespaces.TryGetValue(name.ToString(), out var ns) ? ns : null;

        // Finds the var named sym here, creating an unbound one when there is none.
        public Var intern(Symbol sym) => vars.GetOrAdd(sym.ToString(), _ => new Var(this, sym));

        public Var findInternedVar(Symbol sym) => vars.TryGetValue(sym.ToString(), out var v) ? v : null;

        // Classes are always named in full, so importing one changes nothing.
        public Type importClass(Type t) => t;
    }
}
