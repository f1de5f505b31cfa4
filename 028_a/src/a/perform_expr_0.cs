/*
 * Opens the core perform namespace: it switches *ns* to it, refers and requires its dependencies,
 * then records it in *loaded-libs*.
 */
namespace a
{
	public static class perform_expr_0
	{
		public static void Run()
		{
			((clojure.lang.IFn)clojure.lang.RT.var("clojure.core", "in-ns").getRawRoot()).invoke(clojure.lang.Symbol.intern((string)null, "nornerio.perform.core"));
			((clojure.lang.IFn)new FunMapRequirer()).invoke();
			if (!clojure.lang.Symbol.intern((string)null, "nornerio.perform.core").Equals(clojure.lang.Symbol.intern((string)null, "clojure.core")))
			{
				// runInTransaction supplies the transaction that the commute in
				// PerformCoreLoadedLibsRegistrar needs.
				clojure.lang.LockingTransaction.runInTransaction((clojure.lang.IFn)new PerformCoreLoadedLibsRegistrar());
			}
		}
	}
}
