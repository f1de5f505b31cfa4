// Replacement for ClojureCLR's clojure.lang: the collection, seq, function and reference interfaces.
using System.Collections;

namespace clojure.lang
{
    public interface IFn
    {
        object invoke();
        object invoke(object a1);
        object invoke(object a1, object a2);
        object invoke(object a1, object a2, object a3);
        object invoke(object a1, object a2, object a3, object a4);
        object invoke(object a1, object a2, object a3, object a4, object a5);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19);
        object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20);
        object applyTo(ISeq args);
    }

    public interface IMeta { IPersistentMap meta(); }
    public interface IObj : IMeta { IObj withMeta(IPersistentMap meta); }

    public interface Seqable { ISeq seq(); }
    public interface Counted { int count(); }
    public interface Sequential { }
    public interface MapEquivalence { }
    public interface IRecord { }
    public interface IHashEq { int hasheq(); }
    public interface IPending { bool isRealized(); }
    public interface Reversible { ISeq rseq(); }

    public interface IPersistentCollection : Seqable
    {
        int count();
        IPersistentCollection cons(object o);
        IPersistentCollection empty();
        bool equiv(object o);
    }

    public interface ISeq : IPersistentCollection
    {
        object first();
        ISeq next();
        ISeq more();
        new ISeq cons(object o);
    }

    public interface IndexedSeq : ISeq, Sequential, Counted { int index(); }

    public interface ILookup
    {
        object valAt(object key);
        object valAt(object key, object notFound);
    }

    public interface IMapEntry
    {
        object key();
        object val();
    }

    public interface Associative : IPersistentCollection, ILookup
    {
        bool containsKey(object key);
        IMapEntry entryAt(object key);
        Associative assoc(object key, object val);
    }

    public interface IPersistentMap : Associative, IEnumerable, Counted
    {
        new IPersistentMap assoc(object key, object val);
        IPersistentMap assocEx(object key, object val);
        new IPersistentMap cons(object o);
        new int count();

        // Records do not define without: they fall back to a plain map of their other entries.
        IPersistentMap without(object key)
        {
            // In Clojure, records define without themselves and stay records, keeping their
            // metadata, when the key is not a basis field; this default returns a plain array map
            // without the receiver's metadata, even when the key is absent.
            IPersistentMap m = PersistentArrayMap.EMPTY;
            for (ISeq s = seq(); s != null; s = s.next())
            {
                IMapEntry e = (IMapEntry)s.first();
                if (!Util.equiv(e.key(), key)) m = m.assoc(e.key(), e.val());
            }
            return m;
        }
    }

    public interface IPersistentStack : IPersistentCollection
    {
        object peek();
        IPersistentStack pop();
    }

    public interface IPersistentList : Sequential, IPersistentStack { }

    public interface Indexed : Counted
    {
        object nth(int i);
        object nth(int i, object notFound);
    }

    public interface IPersistentVector : Associative, Sequential, IPersistentStack, Reversible, Indexed
    {
        int length();
        IPersistentVector assocN(int i, object val);
        new IPersistentVector cons(object o);
        new int count();
    }

    public interface IPersistentSet : IPersistentCollection, Counted
    {
        IPersistentSet disjoin(object key);
        bool contains(object key);
        object get(object key);
        new int count();
    }

    public interface Sorted
    {
        IComparer comparator();
        object entryKey(object entry);
        ISeq seq(bool ascending);
    }

    public interface IChunk : Indexed
    {
        IChunk dropFirst();
        object reduce(IFn f, object start);
    }

    public interface IChunkedSeq : ISeq, Sequential
    {
        IChunk chunkedFirst();
        ISeq chunkedNext();
        ISeq chunkedMore();
    }

    public interface ILookupThunk { object get(object target); }
    public interface IKeywordLookup { ILookupThunk getLookupThunk(Keyword k); }

    public interface IDeref { object deref(); }

    public interface IRef : IDeref
    {
        void setValidator(IFn vf);
        IFn getValidator();
        IPersistentMap getWatches();
        IRef addWatch(object key, IFn callback);
        IRef removeWatch(object key);
    }
}

namespace clojure.core.protocols
{
    public interface Datafiable { object datafy(); }
}
