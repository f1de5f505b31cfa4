/*
 * Answers whether the next play opens a new round. It returns true at once when the turn log holds
 * no :play entries. Otherwise it returns whatever the play-turn-win? var answers, which is looked
 * up through the var's root on every call.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class FirstPlayOfTurn : clojure.lang.AFunction {
    internal readonly static Keyword ActKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var PlayTurnWinVar;
    internal readonly static Var EqualsVar;
    internal readonly static Var FiltervVar;
    internal readonly static Var CountVar;
    static FirstPlayOfTurn() {
        ActKey = Keyword.intern((string)null, "act");
        PlayKey = Keyword.intern((string)null, "play");
        PlayTurnWinVar = RT.var("nornerio.gd.core", "play-turn-win?");
        EqualsVar = RT.var("clojure.core", "=");
        FiltervVar = RT.var("clojure.core", "filterv");
        CountVar = RT.var("clojure.core", "count");

    }

    public FirstPlayOfTurn() {
    }

    public override object invoke(object players, object on_turn)
    {
        object plays = ((IFn)FiltervVar.getRawRoot()).invoke(new IsPlayStep(), on_turn);
        // Only entries whose :act equals :play are counted, including ones with empty cards, so a
        // log holding only other acts leaves noPlays true.
        bool noPlays = 0L == RT.count(plays);
        return (noPlays ? (object)Magic.Constants.True : ((IFn)PlayTurnWinVar.getRawRoot()).invoke(players, on_turn));;
    }

    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
