// Replacement for ClojureCLR's clojure.core: atoms, agents, refs, watches and deref.
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        // Applies the :meta and :validator options of atom, agent and ref.
        static T WithOptions<T>(T r, object[] args) where T : ARef
        {
            var opts = PersistentHashMap.create(Rest(args, 1));
            if (opts.valAt(Keyword.intern(null, "meta")) is IPersistentMap m) r.resetMeta(m);
            if (opts.valAt(Keyword.intern(null, "validator")) is IFn v) r.setValidator(v);
            return r;
        }

        static void BindRefs()
        {
            // Only (deref r) is bound; clojure.core's deref also has a form that takes a timeout
            // and a value to return on timeout.
            D("deref", new Fn { F1 = r => ((IDeref)r).deref() });
            D("atom", new Fn { F1 = x => new Atom(x), V = args => WithOptions(new Atom(args[0]), args) });
            D("swap!", new Fn
            {
                F2 = (a, f) => ((Atom)a).swap(F(f)),
                F3 = (a, f, x) => ((Atom)a).swap(F(f), x),
                F4 = (a, f, x, y) => ((Atom)a).swap(F(f), x, y),
                V = args => ((Atom)args[0]).swap(F(args[1]), args[2], args[3], Rest(args, 4)),
            });
            D("reset!", new Fn { F2 = (a, v) => ((Atom)a).reset(v) });
            D("agent", new Fn { F1 = x => new Agent(x), V = args => WithOptions(new Agent(args[0]), args) });
            D("send", new Fn { V = args => ((Agent)args[0]).dispatch(F(args[1]), Rest(args, 2)) });
            D("add-watch", new Fn { F3 = (r, k, f) => ((IRef)r).addWatch(k, F(f)) });
            D("remove-watch", new Fn { F2 = (r, k) => ((IRef)r).removeWatch(k) });
            // WithOptions does not read :min-history or :max-history, which clojure.core's ref
            // applies.
            D("ref", new Fn { F1 = x => new Ref(x), V = args => WithOptions(new Ref(args[0]), args) });
            D("commute", new Fn { V = args => ((Ref)args[0]).commute(F(args[1]), Rest(args, 2)) });
            D("alter", new Fn { V = args => ((Ref)args[0]).alter(F(args[1]), Rest(args, 2)) });
            D("ref-set", new Fn { F2 = (r, v) => ((Ref)r).set(v) });
        }
    }
}
