// Replacement for ClojureCLR's clojure.walk: postwalk and prewalk.
using System.Collections.Generic;
using clojure.lang;

namespace clojure.core
{
    public static class Walk
    {
        static List<object> MapAll(IFn f, object coll)
        {
            var l = new List<object>();
            for (ISeq s = RT.seq(coll); s != null; s = s.next()) l.Add(f.invoke(s.first()));
            return l;
        }

        static object Into(object to, List<object> items)
        {
            foreach (var x in items) to = RT.conj((IPersistentCollection)to, x);
            return to;
        }

        // Applies inner to each element of form, rebuilds a form of the same kind, then applies outer.
        // A record is rebuilt by conj-ing the walked entries onto the record itself.
        static object DoWalk(IFn inner, IFn outer, object form)
        {
            // clojure.walk/walk puts the form's metadata back on rebuilt lists, seqs and
            // collections with with-meta, but no metadata is carried over here.
            switch (form)
            {
                case IPersistentList _:
                    return outer.invoke(PersistentList.create(MapAll(inner, form)));
                case IMapEntry e:
                    return outer.invoke(MapEntry.create(inner.invoke(e.key()), inner.invoke(e.val())));
                case ISeq _:
                    var items = MapAll(inner, form);
                    return outer.invoke(items.Count == 0 ? PersistentList.EMPTY : (object)ArraySeq.create(items.ToArray()));
                case IRecord _:
                    return outer.invoke(Into(form, MapAll(inner, form)));
                case IPersistentCollection c:
                    return outer.invoke(Into(c.empty(), MapAll(inner, form)));
                default:
                    return outer.invoke(form);
            }
        }

        static object Postwalk(IFn f, object form) => DoWalk(new Fn { F1 = x => Postwalk(f, x) }, f, form);

        static object Prewalk(IFn f, object form) => DoWalk(new Fn { F1 = x => Prewalk(f, x) }, new Fn { F1 = x => x }, f.invoke(form));

        public static void Bind()
        {
            RT.var("clojure.walk", "postwalk", new Fn { F2 = (f, form) => Postwalk((IFn)f, form) });
            RT.var("clojure.walk", "prewalk", new Fn { F2 = (f, form) => Prewalk((IFn)f, form) });
        }
    }
}
