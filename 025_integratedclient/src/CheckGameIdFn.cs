/*
 * Decides how a check-game-id event is handled, based on the game ids in the context. The context
 * may come as a map or as a seq of key/value pairs. It yields :design/showing-game-id or, failing
 * that, :design/in-game-id. A truthy id hands the context, id and event to whatever the
 * game-flow-control var holds. When there is no id, the result asks for one in-games data sync.
 */
using System;
using clojure.lang;


public class CheckGameIdFn : AFunction
{
    static internal Keyword InGamesKeyword;
    static internal Keyword ShowingGameIdKeyword;
    static internal Keyword DataSyncKeyword;
    static internal Keyword OpIdKeyword;
    static internal Keyword InGameIdKeyword;
    static internal Var SeqFn;
    static internal Var SeqPredFn;
    static internal Var GameFlowControlVar;
    
    static CheckGameIdFn()
    {
        InGamesKeyword = Keyword.intern("op-id", "in-games");
        ShowingGameIdKeyword = Keyword.intern("design", "showing-game-id");
        DataSyncKeyword = Keyword.intern(null, "data-sync");
        OpIdKeyword = Keyword.intern(null, "op-id");
        InGameIdKeyword = Keyword.intern("design", "in-game-id");
        SeqFn = RT.var("clojure.core", "seq");
        SeqPredFn = RT.var("clojure.core", "seq?");
        GameFlowControlVar = RT.var("nornerio.integrated-client.design.game.game-flow", "game-flow-control");
    }
    
    public CheckGameIdFn(): base()
    {
    }
    
    public override Object invoke(Object ctxArg, Object @event)           
    {
        Object isSeq = ((IFn)SeqPredFn.getRawRoot())
                         .invoke(ctxArg);
        // A seq context, such as the rest arguments of a keyword-argument call, is turned into a
        // hash map so RT.get can read it; a map passes through unchanged.
        Object ctx = (isSeq is bool ? (bool)isSeq : isSeq != null)
                         ? PersistentHashMap.create((ISeq)((IFn)SeqFn.getRawRoot())
                                                            .invoke((ISeq)ctxArg))
                         : ctxArg;
        Object showingGameId = RT.get(ctx, ShowingGameIdKeyword);
        Object inGameId = RT.get(ctx, InGameIdKeyword);
        // The shown game wins over the in-game one: with showing id 7 and in-game id 9 the flow
        // runs for 7; with showing id nil or false it runs for 9.
        Object gameId = (showingGameId is bool ? (bool)showingGameId : showingGameId != null)
                            ? showingGameId
                            : inGameId;
        // deref honours a thread binding of the var, unlike getRawRoot, and the var is read on
        // every call, so it may be bound after this class is set up. The fallback result is
        // {:data-sync [{:op-id :op-id/in-games}]}.
        return (gameId is bool ? (bool)gameId : gameId != null)
                   ? ((IFn)GameFlowControlVar.deref())
                       .invoke(ctx, gameId, @event)
                   : RT.mapUniqueKeys(new Object[]{DataSyncKeyword, RT.vector(new Object[]{RT.mapUniqueKeys(new Object[]{OpIdKeyword, InGamesKeyword})})});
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
