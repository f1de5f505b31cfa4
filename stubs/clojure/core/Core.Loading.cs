// Replacement for ClojureCLR's clojure.core: namespaces and loading (in-ns, refer, require, *loaded-libs*).
using System;
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        static readonly object loadGate = new object();

        static readonly string[] builtInLibs =
        {
            "clojure.core", "clojure.core.protocols", "clojure.walk", "clojure.edn", "clojure.string", "clojure.set",
            "clojure.spec.alpha", "clojure.spec.gen.alpha", "clojure.test.check.generators",
            "robertluo.fun-map", "robertluo.fun-map.wrapper",
        };

        static Ref LoadedLibs => (Ref)RT.var("clojure.core", "*loaded-libs*").deref();

        static bool IsLoaded(Symbol lib) => ((IPersistentSet)LoadedLibs.deref()).contains(lib);

        static void SetLoaded(Symbol lib, bool loaded) =>
            LockingTransaction.runInTransaction(new Fn
            {
                F0 = () => LoadedLibs.set(loaded
                    ? ((IPersistentSet)LoadedLibs.deref()).cons(lib)
                    : ((IPersistentSet)LoadedLibs.deref()).disjoin(lib)),
            });

        // Runs lib's initializer unless lib is loaded already. The lib counts as loaded while its
        // initializer runs, so a cycle of requires stops; a failed load leaves it unloaded.
        static void Load(Symbol lib, bool reload)
        {
            lock (loadGate)
            {
                bool loaded = IsLoaded(lib);
                if (loaded && !reload) return;
                if (!RT.NamespaceInitializers.TryGetValue(lib.ToString(), out var init))
                {
                    if (loaded) return;
                    throw new System.IO.FileNotFoundException("Could not locate " + lib + " in the namespace initializers");
                }
                object ns = RT.CurrentNSVar.getRawRoot();
                SetLoaded(lib, true);
                try { init(); }
                catch
                {
                    SetLoaded(lib, false);
                    throw;
                }
                finally { RT.CurrentNSVar.bindRoot(ns); }
            }
        }

        // Each argument is a lib symbol, a libspec [lib & options] (the options name aliases and
        // refers, which are not needed: every use is fully qualified), or a flag such as :reload.
        static object Require(object[] args)
        {
            bool reload = false;
            foreach (var a in args)
                if (a is Keyword k && (k.Name == "reload" || k.Name == "reload-all")) reload = true;
            foreach (var a in args)
            {
                if (a is Keyword) continue;
                object lib = a is Symbol ? a : RT.first(a);
                if (!(lib is Symbol sym)) throw new ArgumentException("Unsupported libspec: " + RT.printString(a));
                Load(sym, reload);
            }
            return null;
        }

        static void BindLoading()
        {
            var libs = new object[builtInLibs.Length];
            for (int i = 0; i < libs.Length; i++) libs[i] = Symbol.intern(null, builtInLibs[i]);
            D("*loaded-libs*", new Ref(PersistentHashSet.create(libs)));
            var empty = PersistentArrayMap.EMPTY;
            D("global-hierarchy", RT.mapUniqueKeys(Keyword.intern(null, "parents"), empty, Keyword.intern(null, "descendants"), empty,
                Keyword.intern(null, "ancestors"), empty));
            D("in-ns", new Fn
            {
                F1 = name =>
                {
                    var ns = Namespace.findOrCreate((Symbol)name);
                    RT.CurrentNSVar.bindRoot(ns);
                    return ns;
                },
            });
            D("refer", new Fn { V = _ => null });
            D("require", new Fn { V = Require });
        }
    }
}
