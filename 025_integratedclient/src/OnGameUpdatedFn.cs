/*
 * Handles a game-updated event by passing the context, the event's :game-id and the event itself
 * to whatever the game-flow-control var holds. It returns that result unchanged, and the var is
 * dereferenced on each call.
 */
using System;
using clojure.lang;


public class OnGameUpdatedFn : AFunction
{
    static internal Keyword GameIdKeyword;
    static internal Var SeqFn;
    static internal Var SeqPredFn;
    static internal Var GameFlowControlVar;
    
    static OnGameUpdatedFn()
    {
        GameIdKeyword = Keyword.intern(null, "game-id");
        SeqFn = RT.var("clojure.core", "seq");
        SeqPredFn = RT.var("clojure.core", "seq?");
        GameFlowControlVar = RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-control");
    }
    
    public OnGameUpdatedFn(): base()
    {
    }
    
    public override Object invoke(Object ctx, Object eventArg)           
    {
        Object isSeq = ((IFn)SeqPredFn.getRawRoot())
                         .invoke(eventArg);
        // A seq event, as from keyword arguments, becomes a hash map so :game-id can be read; a
        // map event is used as is. The map form is what the flow receives as its trigger event.
        Object eventMap = (isSeq is bool ? (bool)isSeq : isSeq != null)
                              ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot())
                                                                 .invoke((ISeq)eventArg))
                              : eventArg;
        Object gameId = RT.get(eventMap, GameIdKeyword);
        return ((IFn)GameFlowControlVar.deref())
                 .invoke(ctx, gameId, eventMap);
    }
    
    public override bool HasArity(int arity)
    {
        switch(arity)
        {
            case 2: return true;
        }
        return false;
    }
}
