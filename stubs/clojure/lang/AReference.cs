// Replacement for ClojureCLR's clojure.lang: IReference and AReference, things with mutable metadata.
namespace clojure.lang
{
    public interface IReference : IMeta
    {
        IPersistentMap alterMeta(IFn alter, ISeq args);
        IPersistentMap resetMeta(IPersistentMap m);
    }

    public class AReference : IReference
    {
        IPersistentMap _meta;

        public AReference() { }
        public AReference(IPersistentMap meta) { _meta = meta; }

        public IPersistentMap meta()
        {
            lock (this) return _meta;
        }

        public IPersistentMap alterMeta(IFn alter, ISeq args)
        {
            lock (this) return _meta = (IPersistentMap)alter.applyTo(new Cons(_meta, args));
        }

        public IPersistentMap resetMeta(IPersistentMap m)
        {
            lock (this) return _meta = m;
        }
    }
}
