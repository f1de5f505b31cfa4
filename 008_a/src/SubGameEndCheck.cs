/*
 * Predicate used as the :sub-game-suggest end test of a meta-game. invoke asks the game protocol's
 * -sub-game-end? whether the current sub-game is over. Only if so does it check that the last
 * round record in summary is non-empty and that its [:upgrade :next-progress] entry is empty.
 * SubGameSuggestDispatch builds the instances, and the three arguments are game, score and
 * summary.
 */
using System;
using clojure.lang;
using Magic;

public class SubGameEndCheck : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword RecordsKeyword;
    internal static clojure.lang.Keyword UpgradeKeyword;
    internal static clojure.lang.Keyword RoundsKeyword;
    internal static clojure.lang.Keyword NextProgressKeyword;
    internal static clojure.lang.Var NotEmptyVar;
    internal static clojure.lang.Var SubGameEndVar;
    internal static clojure.lang.Var GetInVar;
    internal static clojure.lang.Var EmptyPredicateVar;
    internal static clojure.lang.Var LastVar;


    static SubGameEndCheck()
    {
        RecordsKeyword = clojure.lang.Keyword.intern((string) null, "records");
        UpgradeKeyword = clojure.lang.Keyword.intern((string) null, "upgrade");
        RoundsKeyword = clojure.lang.Keyword.intern((string) null, "rounds");
        NextProgressKeyword = clojure.lang.Keyword.intern((string) null, "next-progress");
        NotEmptyVar = clojure.lang.RT.var("clojure.core", "not-empty");
        SubGameEndVar = clojure.lang.RT.var("norsavel.game-protocols.game", "-sub-game-end?");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
        EmptyPredicateVar = clojure.lang.RT.var("clojure.core", "empty?");
        LastVar = clojure.lang.RT.var("clojure.core", "last");
    }

    public SubGameEndCheck() { }

    public override Object invoke(Object game, Object score, Object summary)
    {

        // The last entry of (:records (:rounds summary)) is taken before the sub-game check, and a
        // missing path gives nil.
        Object last =
            ((IFn) (Object) LastVar.getRawRoot()).invoke((Object) ((IFn) (Object) RecordsKeyword).invoke((Object) ((IFn) (Object) RoundsKeyword).invoke(summary)));
        Object subGameEnded = ((IFn) (Object) SubGameEndVar.getRawRoot()).invoke(game);
        object result;
        // When -sub-game-end? returns nil or false, that value itself is returned, so the result
        // is falsey and the records are not examined.
        if (!(subGameEnded is bool ? (bool) subGameEnded : subGameEnded != null))
        {
            result = subGameEnded;
        }
        else
        {
            Object lastNotEmpty = ((IFn) (Object) NotEmptyVar.getRawRoot()).invoke(last);
            // not-empty turns a nil or empty last record into nil, which is then returned.
            // Otherwise empty? is true when next-progress is nil or empty: {:upgrade
            // {:next-progress []}} gives true, and {:upgrade {:next-progress [1]}} gives false.
            result = ((lastNotEmpty is bool ? (bool) lastNotEmpty : lastNotEmpty != null) ? ((IFn) (Object) EmptyPredicateVar.getRawRoot()).invoke(((IFn) (Object) GetInVar.getRawRoot()).invoke(last, (Object) (APersistentVector) (Object) RT.vector((Object) UpgradeKeyword, (Object) NextProgressKeyword))) : lastNotEmpty);
        }

        return result;
    }

    public override bool HasArity(int arity)
    {
        if (arity != 3)
        {
            return false;
        }

        return true;
    }
}
