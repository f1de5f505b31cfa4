using clojure.lang;

namespace b {
    /// <summary>
    /// (ns norsavel.big-two-api ...): enters the namespace, loads the game protocol and the Big Two
    /// engine, then records the namespace as loaded.
    /// </summary>
    public static class integrated_client_expr_27 {
        public static void eval() {
            ((IFn) RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two-api"));
            ((IFn) new NamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new RefUpdater());
        }
    }
}
