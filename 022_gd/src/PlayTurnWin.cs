/*
 * Decides whether the latest round of plays is settled, meaning everyone who must respond has
 * passed since the last card-bearing play. It counts the unfinished players, finds the seat of the
 * last play that had cards, checks whether that player has finished, and counts the empty plays at
 * the end of the log. The number of passes needed depends on whether the last player is still
 * active.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class PlayTurnWin : clojure.lang.AFunction, Magic.Function<bool, object, object> {
    internal readonly static Keyword PosKey;
    internal readonly static Keyword ActKey;
    internal readonly static Keyword CardsKey;
    internal readonly static Keyword FinishKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var NotVar;
    internal readonly static Var DecVar;
    internal readonly static Var SeqVar;
    internal readonly static Var EqualsVar;
    internal readonly static Var FilterVar;
    internal readonly static Var FiltervVar;
    internal readonly static Var CountVar;
    internal readonly static Var NthVar;
    internal readonly static Var ReverseVar;
    internal readonly static Var TakeWhileVar;
    internal readonly static Var IsEmptyVar;
    internal readonly static Var LastVar;
    static PlayTurnWin() {
        PosKey = Keyword.intern((string)null, "pos");
        ActKey = Keyword.intern((string)null, "act");
        CardsKey = Keyword.intern((string)null, "cards");
        FinishKey = Keyword.intern((string)null, "finish?");
        PlayKey = Keyword.intern((string)null, "play");
        NotVar = RT.var("clojure.core", "not");
        DecVar = RT.var("clojure.core", "dec");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        FilterVar = RT.var("clojure.core", "filter");
        FiltervVar = RT.var("clojure.core", "filterv");
        CountVar = RT.var("clojure.core", "count");
        NthVar = RT.var("clojure.core", "nth");
        ReverseVar = RT.var("clojure.core", "reverse");
        TakeWhileVar = RT.var("clojure.core", "take-while");
        IsEmptyVar = RT.var("clojure.core", "empty?");
        LastVar = RT.var("clojure.core", "last");

    }

    public PlayTurnWin() {
    }

    public bool invokeTyped(object players, object on_turn)
    {
        // activeCount includes the last player unless their :finish? is set, which is why the
        // threshold in the return changes with lastFinished.
        int activeCount = RT.count(((IFn)FilterVar.getRawRoot()).invoke(new NotFinished(), players));
        object plays = ((IFn)FiltervVar.getRawRoot()).invoke(new IsPlayEntry(), on_turn);
        // CardsSeq keeps only plays that carry cards. The last of these supplies :pos, which
        // serves as an index into players. When no such play exists, lastPos is null and the chain
        // below stays null.
        object lastPos = PosKey.invoke(((IFn)LastVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(new CardsSeq(), plays)));
        object lastPlayer = lastPos == null ? null : ((IFn)NthVar.getRawRoot()).invoke(players, lastPos);
        object lastFinished = lastPlayer == null ? null : FinishKey.invoke(lastPlayer);
        // The reversed plays are taken while they have no cards, so this counts only the trailing
        // run of passes. Earlier passes do not count.
        int passCount = RT.count(((IFn)TakeWhileVar.getRawRoot()).invoke(new NoCards(), ((IFn)ReverseVar.getRawRoot()).invoke(plays)));
        // Example: with four active players, the last player still in, and three trailing passes,
        // 3 == 4 - 1 gives true. If that player had finished, activeCount would be 3 and three
        // passes would also give true. With no card plays at all, four active players and zero
        // passes, 0 == 3 gives false.
        return (lastFinished is bool ? (bool)lastFinished : lastFinished != null) ? passCount == activeCount : passCount == activeCount - 1;
    }

    public override object invoke(object players, object on_turn)
    {
        return invokeTyped(players, on_turn) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
