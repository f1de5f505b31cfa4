/*
 * Loads the nornerio.perform.hyperlink-opener namespace at runtime and adds seven handlers to the
 * open-hyperlink multimethod from nornerio.hyperlink. HyperlinkBootstrap.Initialize first enters
 * the namespace, refers clojure.core and requires nornerio.hyperlink. It also adds the namespace
 * symbol to *loaded-libs* inside a transaction. It then runs seven eval steps, each of which casts
 * the root of open-hyperlink to MultiFn and adds one handler under a keyword in the hyperlink.type
 * namespace. Each handler takes a state and the hyperlink arguments and forwards both to its
 * invokeTyped; the shared state is the current namespace, *loaded-libs* and the multimethod's
 * method table.
 */
using System;
using clojure.lang;

public static class HyperlinkBootstrap
{
	/// <summary>
	/// Runs the namespace setup and then the seven registrations. The setup must come first,
	/// because each registration reads the root of open-hyperlink, and that var holds the
	/// multimethod only once nornerio.hyperlink has been required. Calling this again repeats every
	/// step, and addMethod on a dispatch value that is already present replaces the earlier handler
	/// with a fresh instance.
	/// </summary>
	public static void Initialize()
	{
		// Enters the namespace, requires nornerio.hyperlink and records the lib; if this throws,
		// none of the handlers below get registered.
		a.integrated_client_expr_25.eval();
		// Each call from here on adds exactly one dispatch value, and each uses a distinct key, so
		// no registration overwrites another.
		a.perform.hyperlink_opener_expr_0.eval();
		a.perform.hyperlink_opener_expr_1.eval();
		a.perform.hyperlink_opener_expr_2.eval();
		a.perform.hyperlink_opener_expr_3.eval();
		a.perform.hyperlink_opener_expr_4.eval();
		a.perform.hyperlink_opener_expr_5.eval();
		a.perform.hyperlink_opener_expr_6.eval();
	}
}

/// <summary>
/// Zero-argument function that sets up referrals for whichever namespace is current when it is
/// invoked.
/// </summary>
public class PerformHyperlinkOpenerNamespaceLoader : AFunction
{
	internal static Var RequireVar;
	internal static Var ReferVar;
	/// <summary>
	/// Resolves require and refer once for the type, so every invoke reuses the same Var objects
	/// and reads their current root.
	/// </summary>
	static PerformHyperlinkOpenerNamespaceLoader()
	{
		RequireVar = RT.var("clojure.core", "require");
		ReferVar = RT.var("clojure.core", "refer");
	}
	public PerformHyperlinkOpenerNamespaceLoader()
	: base()
	{
	}
	public override Object invoke()
	{
		// Pushes an empty binding frame for the duration of the require. The finally block pops it
		// even when require throws, which keeps the thread's binding stack balanced.
		Var.pushThreadBindings(PersistentArrayMap.EMPTY);
		try
		{
			((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
			// Runs after clojure.core has been referred into the current namespace, then requires
			// nornerio.hyperlink with only open-hyperlink referred, and returns whatever require
			// returns.
			return ((IFn)RequireVar.getRawRoot()).invoke(RT.vector(Symbol.intern(null, "nornerio.hyperlink"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "open-hyperlink"))));
		}
		finally
		{
			Var.popThreadBindings();
		}
	}
	/// <summary>
	/// Reports support for arity 0 only, and any other count returns false.
	/// </summary>
	public override bool HasArity(int arity)
	{
		if ((arity != 0))
		{
			return false;
		}
		return true;
	}
}
/// <summary>
/// Zero-argument function that adds this namespace's symbol to the *loaded-libs* ref of
/// clojure.core.
/// </summary>
public class PerformHyperlinkOpenerLoadedLibsRegistrar : AFunction
{
	internal static Var ConjVar;
	internal static Var CommuteVar;
	internal static Var DerefVar;
	static PerformHyperlinkOpenerLoadedLibsRegistrar()
	{
		ConjVar = RT.var("clojure.core", "conj");
		CommuteVar = RT.var("clojure.core", "commute");
		DerefVar = RT.var("clojure.core", "deref");
	}
	public PerformHyperlinkOpenerLoadedLibsRegistrar()
	: base()
	{
	}
	public override Object invoke()
	{
		// Derefs the *loaded-libs* var to get the ref, then commutes conj onto it with the symbol.
		// commute throws unless a transaction is running, so this must be invoked through
		// LockingTransaction.runInTransaction. Because conj adds to a set, a second run still
		// leaves a single entry.
		return ((IFn)(CommuteVar.getRawRoot())).invoke((Object)((IFn)(DerefVar.getRawRoot())).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern((System.String)null, "nornerio.perform.hyperlink-opener")
		              );
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 0))
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	/// <summary>
	/// Enters the nornerio.perform.hyperlink-opener namespace. It then runs the loader and records
	/// the library, so forms evaluated afterwards resolve in that namespace.
	/// </summary>
	public static class integrated_client_expr_25
	{
		/// <summary>
		/// in-ns runs first so that the loader's refer and require act on
		/// nornerio.perform.hyperlink-opener rather than on whichever namespace was current before.
		/// </summary>
		public static void eval()
		{
			((IFn)(RT.var("clojure.core", "in-ns").getRawRoot())).invoke(Symbol.intern((System.String)null, "nornerio.perform.hyperlink-opener")
			    );
			((IFn)new PerformHyperlinkOpenerNamespaceLoader()).invoke();
			// The lib is recorded only when the namespace is not clojure.core; these two names
			// differ, so the registration runs.
			if(!(Symbol.intern((System.String)null, "nornerio.perform.hyperlink-opener").Equals(Symbol.intern((System.String)null, "clojure.core")
			                                                                               )))
			{
				// Wraps the registrar in a transaction, which the commute inside it needs.
				LockingTransaction.runInTransaction((IFn)new PerformHyperlinkOpenerLoadedLibsRegistrar());
			}
		}
	}
}
public partial class StartPerformHandler : AFunction
{
	/// <summary>
	/// Interned keywords and resolved vars shared by all instances; the static constructor fills
	/// them once.
	/// </summary>
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StartPerformKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StartPerformHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Namespaced keyword :event-id/start-perform, which is distinct from the plain :event-id
		// key above.
		StartPerformKeyword = Keyword.intern("event-id", "start-perform");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StartPerformHandler()
	: base()
	{
	}
	/// <summary>
	/// Receives the state and the hyperlink arguments and passes both unchanged to invokeTyped,
	/// whose value is returned.
	/// </summary>
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	/// <summary>
	/// Accepts exactly two arguments, and other counts return false.
	/// </summary>
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Registers StartPerformHandler under the dispatch value :hyperlink.type/perform.
	/// </summary>
	public static class hyperlink_opener_expr_0
	{
		/// <summary>
		/// Looks up open-hyperlink by its raw root and casts it to MultiFn. The nornerio.hyperlink
		/// namespace must already be loaded. If the var is unbound or holds something else, the
		/// cast throws.
		/// </summary>
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "perform"), (IFn)new StartPerformHandler()
			          );
		}
	}
}
public partial class StopPerformHandler : AFunction
{
	/// <summary>
	/// Same layout as StartPerformHandler, with only the namespaced event keyword different.
	/// </summary>
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StopPerformKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StopPerformHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/stop-perform.
		StopPerformKeyword = Keyword.intern("event-id", "stop-perform");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StopPerformHandler()
	: base()
	{
	}
	/// <summary>
	/// Forwards both arguments unchanged to invokeTyped.
	/// </summary>
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Registers StopPerformHandler under :hyperlink.type/perform-closer.
	/// </summary>
	public static class hyperlink_opener_expr_1
	{
		/// <summary>
		/// Uses the same cast as expr_0, so it also throws if open-hyperlink is unbound or is not a
		/// MultiFn.
		/// </summary>
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "perform-closer"), (IFn)new StopPerformHandler()
			          );
		}
	}
}
public partial class RegisterTimelineHandler : AFunction
{
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword RegisterTimelineKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static RegisterTimelineHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/register-timeline.
		RegisterTimelineKeyword = Keyword.intern("event-id", "register-timeline");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public RegisterTimelineHandler()
	: base()
	{
	}
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Registers RegisterTimelineHandler under :hyperlink.type/timeline-register.
	/// </summary>
	public static class hyperlink_opener_expr_2
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "timeline-register"), (IFn)new RegisterTimelineHandler()
			          );
		}
	}
}
public partial class StartTimelineHandler : AFunction
{
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StartTimelineKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StartTimelineHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/start-timeline.
		StartTimelineKeyword = Keyword.intern("event-id", "start-timeline");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StartTimelineHandler()
	: base()
	{
	}
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// The plain :hyperlink.type/timeline key dispatches to StartTimelineHandler, not to
	/// RegisterTimelineHandler.
	/// </summary>
	public static class hyperlink_opener_expr_3
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "timeline"), (IFn)new StartTimelineHandler()
			          );
		}
	}
}
public partial class StopTimelineHandler : AFunction
{
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StopTimelineKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StopTimelineHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/stop-timeline.
		StopTimelineKeyword = Keyword.intern("event-id", "stop-timeline");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StopTimelineHandler()
	: base()
	{
	}
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Registers StopTimelineHandler under :hyperlink.type/timeline-closer.
	/// </summary>
	public static class hyperlink_opener_expr_4
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "timeline-closer"), (IFn)new StopTimelineHandler()
			          );
		}
	}
}
public partial class StartTimerHandler : AFunction
{
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StartTimerKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StartTimerHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/start-timer.
		StartTimerKeyword = Keyword.intern("event-id", "start-timer");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StartTimerHandler()
	: base()
	{
	}
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Registers StartTimerHandler under :hyperlink.type/timer.
	/// </summary>
	public static class hyperlink_opener_expr_5
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "timer"), (IFn)new StartTimerHandler()
			          );
		}
	}
}
public partial class StopTimerHandler : AFunction
{
	internal static Keyword EventIdKeyword;
	internal static Keyword EventsKeyword;
	internal static Keyword StopTimerKeyword;
	internal static Keyword HyperlinkKeyword;
	internal static Var AssocVar;
	internal static Var SeqVar;
	internal static Var SeqPredicateVar;
	static StopTimerHandler()
	{
		EventIdKeyword = Keyword.intern((System.String)null, "event-id");
		EventsKeyword = Keyword.intern((System.String)null, "events");
		// Keyword :event-id/stop-timer.
		StopTimerKeyword = Keyword.intern("event-id", "stop-timer");
		HyperlinkKeyword = Keyword.intern((System.String)null, "hyperlink");
		AssocVar = RT.var("clojure.core", "assoc");
		SeqVar = RT.var("clojure.core", "seq");
		SeqPredicateVar = RT.var("clojure.core", "seq?");
	}
	public StopTimerHandler()
	: base()
	{
	}
	/// <summary>
	/// Forwards both arguments unchanged to invokeTyped.
	/// </summary>
	public override Object invoke(Object state, Object hyperlinkArgs)
	{
		return invokeTyped(state, hyperlinkArgs);
	}
	public override bool HasArity(int arity)
	{
		if ((arity != 2))
		{
			return false;
		}
		return true;
	}
}
namespace a.perform
{
	/// <summary>
	/// Last registration, which maps :hyperlink.type/timer-closer to StopTimerHandler; once it
	/// runs, all seven keys are in the method table of open-hyperlink.
	/// </summary>
	public static class hyperlink_opener_expr_6
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()))
			.addMethod(Keyword.intern("hyperlink.type", "timer-closer"), (IFn)new StopTimerHandler()
			          );
		}
	}
}
