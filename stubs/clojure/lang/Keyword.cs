// Replacement for ClojureCLR's clojure.lang: Symbol and Keyword (interned process-wide).
using System;
using System.Collections.Concurrent;

namespace clojure.lang
{
    public sealed class Symbol : AFn, IObj, IComparable, IHashEq
    {
        readonly string _ns;
        readonly string _name;
        readonly IPersistentMap _meta;
        readonly int _hasheq;

        Symbol(IPersistentMap meta, string ns, string name)
        {
            _meta = meta;
            _ns = ns;
            _name = name;
            _hasheq = Util.hashCombine(Murmur3.HashString(name), ns == null ? 0 : Murmur3.HashString(ns));
        }

        public string Name => _name;
        public string Namespace => _ns;

        public static Symbol intern(string ns, string name) => new Symbol(null, ns, name);

        public static Symbol intern(string nsname)
        {
            int i = nsname.IndexOf('/');
            if (i == -1 || nsname == "/") return new Symbol(null, null, nsname);
            return new Symbol(null, nsname.Substring(0, i), nsname.Substring(i + 1));
        }

        public IPersistentMap meta() => _meta;
        public IObj withMeta(IPersistentMap meta) => new Symbol(meta, _ns, _name);

        public int hasheq() => _hasheq;
        public override int GetHashCode() => _hasheq;
        public override bool Equals(object obj) =>
            ReferenceEquals(this, obj) || obj is Symbol s && s._name == _name && s._ns == _ns;
        public override string ToString() => _ns == null ? _name : _ns + "/" + _name;

        public int CompareTo(object obj)
        {
            Symbol s = (Symbol)obj;
            if (Equals(s)) return 0;
            if (_ns == null && s._ns != null) return -1;
            if (_ns != null)
            {
                if (s._ns == null) return 1;
                int c = string.CompareOrdinal(_ns, s._ns);
                if (c != 0) return Math.Sign(c);
            }
            return Math.Sign(string.CompareOrdinal(_name, s._name));
        }

        public override object invoke(object obj) => RT.get(obj, this);
        public override object invoke(object obj, object notFound) => RT.get(obj, this, notFound);
    }

    public sealed class Keyword : AFn, IComparable, IHashEq
    {
        /// <summary>
        /// Interned keywords stay referenced here for the life of the process, unlike ClojureCLR,
        /// whose keyword table holds them through weak references so that unused ones can be
        /// collected.
        /// </summary>
        static readonly ConcurrentDictionary<Symbol, Keyword> Table = new ConcurrentDictionary<Symbol, Keyword>();

        public readonly Symbol sym;
        readonly int _hasheq;

        Keyword(Symbol sym)
        {
            this.sym = sym;
            _hasheq = (int)(sym.hasheq() + 0x9e3779b9);
        }

        public static Keyword intern(Symbol sym)
        {
            if (sym.meta() != null) sym = Symbol.intern(sym.Namespace, sym.Name);
            return Table.GetOrAdd(sym, s => new Keyword(s));
        }

        public static Keyword intern(string ns, string name) => intern(Symbol.intern(ns, name));
        public static Keyword intern(string nsname) => intern(Symbol.intern(nsname));

        public string Name => sym.Name;
        public string Namespace => sym.Namespace;
        public Symbol Symbol => sym;

        public int hasheq() => _hasheq;
        public override int GetHashCode() => _hasheq;
        public override bool Equals(object obj) => ReferenceEquals(this, obj);
        public override string ToString() => ":" + sym;
        public int CompareTo(object obj) => sym.CompareTo(((Keyword)obj).sym);

        public override object invoke(object obj) => obj is ILookup l ? l.valAt(this) : RT.get(obj, this);
        public override object invoke(object obj, object notFound) =>
            obj is ILookup l ? l.valAt(this, notFound) : RT.get(obj, this, notFound);
    }
}
