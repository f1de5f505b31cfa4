/*
 * Sets up the game-flow namespace the way a Clojure ns form would. design_expr_1.Evaluate switches
 * into it, sets its doc metadata, and runs RequireGameFinish to refer clojure.core and load the
 * libraries it uses. It then records the namespace in *loaded-libs* through RegisterLoadedLib. The
 * order matters: in-ns creates the namespace that Namespace.find then looks up, and the requires
 * run inside it so their aliases land there.
 */
using System;
using clojure.lang;


public class RequireGameFinish : AFunction
{
    static internal Var RequireVar;
    static internal Var ReferVar;
    
    static RequireGameFinish()
    {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }
    
    public RequireGameFinish(): base()
    {
    }
    
    public override Object invoke()           
    {
        // An empty binding frame is pushed so that popThreadBindings in finally has a frame to
        // pop, even when refer or require throws.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot())
                .invoke(Symbol.intern(null, "clojure.core"));
            // Loads the game-finish namespace under the alias finish and refers fnk and fw from
            // the fun-map library; require's result is returned.
            return ((IFn)RequireVar.getRawRoot())
                       .invoke(
                        RT.vector(new Object[]{Symbol.intern(null, "nornerio.integrated-client.design.game.game-flow.game-finish"), Keyword.intern(null, "as"), Symbol.intern(null, "finish")}), 
                        RT.vector(new Object[]{Symbol.intern(null, "robertluo.fun-map"), Keyword.intern(null, "refer"), RT.vector(new Object[]{Symbol.intern(null, "fnk"), Symbol.intern(null, "fw")})}));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }
    
    public override bool HasArity(int arity)
    {
        switch(arity)
        {
            case 0: return true;
        }
        return false;
    }
}
public class RegisterLoadedLib : AFunction
{
    static internal Var ConjVar;
    static internal Var CommuteVar;
    static internal Var DerefVar;
    
    static RegisterLoadedLib()
    {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }
    
    public RegisterLoadedLib(): base()
    {
    }
    
    public override Object invoke()           
    {
        // commute must run inside a transaction, which Evaluate supplies. It conjoins the
        // namespace symbol into the set held by the *loaded-libs* ref, so a later require sees the
        // namespace as loaded.
        return ((IFn)CommuteVar.getRawRoot())
                 .invoke(
                  ((IFn)DerefVar.getRawRoot())
                    .invoke(RT.var("clojure.core", "*loaded-libs*")), 
                  ConjVar.getRawRoot(), 
                  a.integrated_client.design_expr_1.NamespaceSymbol());
    }
    
    public override bool HasArity(int arity)
    {
        switch(arity)
        {
            case 0: return true;
        }
        return false;
    }
}
namespace a.integrated_client {
public static class design_expr_1
{
    /// <summary>
    /// Shared by the symbol metadata and the namespace metadata, so both carry the same doc.
    /// </summary>
    const string NamespaceDoc = "结合牌局数据、牌局显示状态、场景状态，综合处理游戏的场景加载和数据同步，维护相关状态数据，输出牌局事件。\n  牌局事件，以game-flow和game-move为命名空间。\n  - 牌局状态事件，体现牌局显示的开始和结束。\n    :game-flow/game-joined-and-scene-ready\n    :game-flow/game-joined-but-no-start\n    :game-flow/game-expired\n    :game-flow/game-show-finish\n  - 牌局开局前的事件\n    :game-flow/game-ready\n  - 牌局过程事件，体现牌局显示的过程内容。\n    :game-move/xxx，和move的act类型一一对应。\n    :game-flow/turn-finish\n    :game-flow/next-positions\n    :game-flow/countdown\n    :game-flow/managed\n  - 牌局结束事件，体现牌局“数据层面”的结束和结算过程。\n    :game-flow/sub-game-end\n    :game-flow/game-end\n    :game-flow/game-finish-balance";

    static IPersistentMap NamespaceMeta()
    {
        return (IPersistentMap)RT.mapUniqueKeys(new Object[]{Keyword.intern(null, "doc"), NamespaceDoc});
    }

    internal static Symbol NamespaceSymbol()
    {
        // A new symbol is built on each call; symbol equality and namespace lookup go by name, so
        // the attached metadata does not affect them.
        return (Symbol)((IObj)Symbol.intern(null, "nornerio.integrated-client.design.game.game-flow")).withMeta(NamespaceMeta());
    }

    public static void Evaluate()
    {
        ((IFn)RT.var("clojure.core", "in-ns").getRawRoot())
            .invoke(NamespaceSymbol());
        // resetMeta replaces the namespace's metadata with the doc map, whatever it held before.
        Namespace.find(NamespaceSymbol()).resetMeta(NamespaceMeta());
        new RequireGameFinish()
            .invoke();
        // The guard only skips registration for clojure.core itself; for this namespace it holds
        // and registration runs.
        if (!NamespaceSymbol().Equals(Symbol.intern(null, "clojure.core")))
        {
            LockingTransaction.runInTransaction(new RegisterLoadedLib());
        }
    }
}
}
