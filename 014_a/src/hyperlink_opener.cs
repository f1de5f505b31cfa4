/*
 * Sets up a Clojure namespace for opening card-game hyperlinks, then registers two handlers on the
 * open-hyperlink multimethod from the hyperlink library. Initialize must run the namespace setup
 * first. That step switches to the namespace, refers clojure.core, requires the hyperlink library,
 * and records the namespace in the loaded-libs set. The later addMethod calls look up the
 * open-hyperlink var, which the require step loads. Each handler is registered under its own
 * hyperlink.type keyword, so the multimethod picks a handler by that dispatch value.
 */
using System;

using clojure.lang;

public static class HyperlinkOpenerBootstrap {
    /// <summary>
    /// The order matters: both registration steps cast the open-hyperlink root to MultiFn, and that
    /// root is only available once the first step has required its library.
    /// </summary>
    public static void Initialize() {
        a.integrated_client_expr_4.eval();
        a.card_game.hyperlink_opener_expr_0.eval();
        a.card_game.hyperlink_opener_expr_1.eval();
    }
}

public class LibraryLoader :clojure.lang.AFunction {
    internal static Var RequireVar;
    internal static Var ReferVar;
    static LibraryLoader() {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }
    public LibraryLoader() {
    }
    public override Object invoke() {
        // The empty binding frame is popped in finally, so the thread's binding stack stays
        // balanced even if refer or require throws.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try {
            ((clojure.lang.IFn) ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Loads the hyperlink library and refers only open-hyperlink into the current
            // namespace, which the caller has just switched to with in-ns.
            return ((clojure.lang.IFn) RequireVar.getRawRoot()).invoke(RT.vector(Symbol.intern(null, "nornerio.hyperlink"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "open-hyperlink"))));
        } finally {
            Var.popThreadBindings();
        }
    }
    public override bool HasArity(int arity) {
        if (arity != 0)
            return false;
        return true;
    }
}

/// <summary>
/// Adds the namespace symbol to clojure.core's loaded-libs ref. A later require of that name can
/// then treat it as already loaded.
/// </summary>
public class LibraryRegistrar :clojure.lang.AFunction {
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;
    static LibraryRegistrar() {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }
    public LibraryRegistrar() {
    }
    public override Object invoke() {
        // commute must run inside a transaction, which is why the caller wraps this function in
        // runInTransaction. conj on a set leaves it unchanged if the symbol is already present.
        return ((clojure.lang.IFn) CommuteVar.getRawRoot()).invoke(((clojure.lang.IFn) DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern(null, "nornerio.card-game.hyperlink-opener"));
    }
    public override bool HasArity(int arity) {
        if (arity != 0)
            return false;
        return true;
    }
}

namespace a {
public static class integrated_client_expr_4 {
public static void eval() {
                ((clojure.lang.IFn) RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.card-game.hyperlink-opener"));
((clojure.lang.IFn)new LibraryLoader()).invoke();
// Registration is skipped only for clojure.core itself. These two symbols differ, so the
// transaction always runs here.
if (!Symbol.intern(null, "nornerio.card-game.hyperlink-opener").Equals(Symbol.intern(null, "clojure.core")))
LockingTransaction.runInTransaction((clojure.lang.IFn) new LibraryRegistrar());
}
}
}
public partial class AdvanceGameHandler :clojure.lang.AFunction {
    /// <summary>
    /// Keywords and vars are interned once in the static constructor, so each call reuses the same
    /// objects instead of looking them up again.
    /// </summary>
    internal static Keyword AdvanceGameKeyword;
    internal static Keyword AdvanceEventIdKeyword;
    internal static Keyword AdvanceEventsKeyword;
    internal static Keyword AdvanceHyperlinkKeyword;
    internal static Var AssocVar;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    static AdvanceGameHandler() {
        AdvanceGameKeyword = Keyword.intern("event-id", "advance-game");
        AdvanceEventIdKeyword = Keyword.intern(null, "event-id");
        AdvanceEventsKeyword = Keyword.intern(null, "events");
        AdvanceHyperlinkKeyword = Keyword.intern(null, "hyperlink");
        AssocVar = RT.var("clojure.core", "assoc");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }
    public AdvanceGameHandler() {
    }
    /// <summary>
    /// Accepts exactly two arguments, matching HasArity, and forwards both unchanged to
    /// invokeTyped.
    /// </summary>
    public override Object invoke(Object state, Object options) {
        return invokeTyped(state, options);
    }
    public override bool HasArity(int arity) {
        if (arity != 2)
            return false;
        return true;
    }
}

namespace a.card_game {
public static class hyperlink_opener_expr_0 {
public static void eval() {
                ((clojure.lang.MultiFn) RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()).addMethod((object) Keyword.intern("hyperlink.type", "game-advancer"), (clojure.lang.IFn) new AdvanceGameHandler());
}
}
}
public partial class SelectCardHandler :clojure.lang.AFunction {
    /// <summary>
    /// Same interned keywords and vars as the advance-game handler, except for the select-card
    /// event id.
    /// </summary>
    internal static Keyword SelectCardEventIdKeyword;
    internal static Keyword SelectCardEventsKeyword;
    internal static Keyword SelectCardKeyword;
    internal static Keyword SelectCardHyperlinkKeyword;
    internal static Var SelectCardAssocVar;
    internal static Var SelectCardSeqVar;
    internal static Var SelectCardSeqPredicateVar;
    static SelectCardHandler() {
        SelectCardEventIdKeyword = Keyword.intern(null, "event-id");
        SelectCardEventsKeyword = Keyword.intern(null, "events");
        SelectCardKeyword = Keyword.intern("event-id", "select-card");
        SelectCardHyperlinkKeyword = Keyword.intern(null, "hyperlink");
        SelectCardAssocVar = RT.var("clojure.core", "assoc");
        SelectCardSeqVar = RT.var("clojure.core", "seq");
        SelectCardSeqPredicateVar = RT.var("clojure.core", "seq?");
    }
    public SelectCardHandler() {
    }
    public override Object invoke(Object state, Object options) {
        return invokeTyped(state, options);
    }
    public override bool HasArity(int arity) {
        if (arity != 2)
            return false;
        return true;
    }
}

namespace a.card_game {
public static class hyperlink_opener_expr_1 {
/// <summary>
/// Registered under card-selector. Hyperlinks of that type reach SelectCardHandler, while
/// game-advancer links go to AdvanceGameHandler.
/// </summary>
public static void eval() {
                ((clojure.lang.MultiFn) RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()).addMethod((object) Keyword.intern("hyperlink.type", "card-selector"), (clojure.lang.IFn) new SelectCardHandler());
}
}
}
