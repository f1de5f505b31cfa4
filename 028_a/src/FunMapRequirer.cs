/// <summary>
/// Zero-argument load step that refers clojure.core's public vars into the current namespace. It
/// then requires the fun-map namespace, referring only its fun-map and fnk vars. perform_expr_0
/// runs it right after in-ns, so both refers land in the core perform namespace.
/// </summary>
public class FunMapRequirer : clojure.lang.AFunction
{
	internal static clojure.lang.Var RequireVar;

	internal static clojure.lang.Var ReferVar;

	static FunMapRequirer()
	{
		RequireVar = clojure.lang.RT.var("clojure.core", "require");
		ReferVar = clojure.lang.RT.var("clojure.core", "refer");
	}

	public FunMapRequirer()
	{
	}

	public override object invoke()
	{
		// This pushed frame is matched by the pop in finally, so the thread's binding stack is
		// restored even when refer or require throws.
		clojure.lang.Var.pushThreadBindings((clojure.lang.Associative)(object)clojure.lang.PersistentArrayMap.EMPTY);
		try
		{
			((clojure.lang.IFn)ReferVar.getRawRoot()).invoke(clojure.lang.Symbol.intern((string)null, "clojure.core"));
			// The result of require becomes this function's result.
			return ((clojure.lang.IFn)RequireVar.getRawRoot()).invoke((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[3]
			{
				clojure.lang.Symbol.intern((string)null, "robertluo.fun-map"),
				clojure.lang.Keyword.intern((string)null, "refer"),
				(clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[2]
				{
					clojure.lang.Symbol.intern((string)null, "fun-map"),
					clojure.lang.Symbol.intern((string)null, "fnk")
				})
			}));
		}
		finally
		{
			clojure.lang.Var.popThreadBindings();
		}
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
