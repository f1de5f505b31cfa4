/*
 * Enters the basic-sse namespace and gives it its doc string as metadata. It then refers
 * clojure.core, requires clojure.edn as edn and marks the namespace loaded. in-ns must run first,
 * because Namespace.find in the next step looks up the namespace that in-ns creates or finds.
 * Every later basic-sse form expects this namespace to exist.
 */
using System;
using clojure.lang;

namespace a {
    public static class integrated_client_expr_26 
    {
        public static void eval() 
        {
            ((IFn)(object)RT.var("clojure.core", "in-ns").getRawRoot()).invoke((Symbol)(object)((IObj)(object)Symbol.intern((string)null, "nornerio.data-sync.sync-source.basic-sse")).withMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "doc"), "与game-sse不同，是早期接收直送事件的sse通道。目前是在C#接入，Clojure域部分桥接。"})));
            ((AReference)Namespace.find((Symbol)(object)((IObj)(object)Symbol.intern((string)null, "nornerio.data-sync.sync-source.basic-sse")).withMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "doc"), "与game-sse不同，是早期接收直送事件的sse通道。目前是在C#接入，Clojure域部分桥接。"})))).resetMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "doc"), "与game-sse不同，是早期接收直送事件的sse通道。目前是在C#接入，Clojure域部分桥接。"}));
            ((IFn)(object)new RequireReferFn()).invoke();
            // Symbol equality ignores metadata, so only the names are compared. basic-sse is not
            // clojure.core, so the registration transaction runs each time.
            if (!((Symbol)(object)((IObj)(object)Symbol.intern((string)null, "nornerio.data-sync.sync-source.basic-sse")).withMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
            Keyword.intern((string)null, "doc"), "与game-sse不同，是早期接收直送事件的sse通道。目前是在C#接入，Clojure域部分桥接。"}))).
            Equals((object)(Symbol)Symbol.intern((string)null, "clojure.core"))) {
                // runInTransaction supplies the transaction that the commute inside
                // RegisterLoadedLibsFn requires.
                LockingTransaction.runInTransaction((IFn)new RegisterLoadedLibsFn());
            }
        }
    }
}
