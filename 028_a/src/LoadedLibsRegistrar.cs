public class PerformCoreLoadedLibsRegistrar : clojure.lang.AFunction
{
	internal static clojure.lang.Var ConjVar;

	internal static clojure.lang.Var CommuteVar;

	internal static clojure.lang.Var DerefVar;

	static PerformCoreLoadedLibsRegistrar()
	{
		ConjVar = clojure.lang.RT.var("clojure.core", "conj");
		CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
		DerefVar = clojure.lang.RT.var("clojure.core", "deref");
	}

	public PerformCoreLoadedLibsRegistrar()
	{
	}

	public override object invoke()
	{
		// commute works only inside a running transaction, which perform_expr_0 supplies. The
		// deref turns the var into the ref it holds, and conj adds the symbol to that ref's set.
		return ((clojure.lang.IFn)CommuteVar.getRawRoot()).invoke(((clojure.lang.IFn)DerefVar.getRawRoot()).invoke(clojure.lang.RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), clojure.lang.Symbol.intern((string)null, "nornerio.perform.core"));
	}

	public override bool HasArity(int arity)
	{
		if (arity != 0)
		{
			return false;
		}
		return true;
	}
}
