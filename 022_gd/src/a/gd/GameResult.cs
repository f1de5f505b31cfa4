/*
 * Computes the outcome of a finished deal and installs it as the game-result var. invoke takes a
 * game map, or a seq of alternating keys and values, plus the players. It derives finish orders,
 * the winning camp and the win point through other core vars, then builds a base result map. Only
 * when can-pass-a? is falsy does it call inc-levels on the winning camp's current level. In that
 * case it adds an :upgrade map holding the next progress state. Otherwise merging with nil returns
 * the base result unchanged.
 */
using clojure.lang;

public class GameResultFunction : AFunction
{
    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword PreFinishOrdersKeyword;
    internal static Keyword WinnerKeyword;
    internal static Keyword CampsLevelKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword WinPointKeyword;
    internal static Keyword PassAKeyword;
    internal static Keyword NextLevelNumKeyword;
    internal static Keyword CampsKeyword;
    internal static Keyword FinishOrdersKeyword;
    internal static Keyword ShouldIncKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword UpgradeKeyword;
    internal static Keyword WinCampKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword CurrCampKeyword;
    internal static Keyword LevelNumKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword DoubleDownKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Keyword ActualIncKeyword;
    internal static Keyword ProgressKeyword;
    internal static Keyword LevelCardNumKeyword;
    internal static Keyword NextProgressKeyword;
    internal static Keyword NextCampKeyword;
    internal static Var WinCampVar;
    internal static Var FinishOrdersVar;
    internal static Var AssocVar;
    internal static Var RepeatVar;
    internal static Var SeqVar;
    internal static Var SortVar;
    internal static Var ZipmapVar;
    internal static Var CanPassAVar;
    internal static Var IsSeqVar;
    internal static Var DoubleDownVar;
    internal static Var IncLevelsVar;
    internal static Var WinPointVar;
    internal static Var VecVar;
    internal static Var GetInVar;
    internal static Var MergeVar;

    static GameResultFunction()
    {
        StartLineKeyword = Keyword.intern(null, "start-line");
        SourceSpanKeyword = Keyword.intern(null, "source-span");
        PreFinishOrdersKeyword = Keyword.intern(null, "pre-finish-orders");
        WinnerKeyword = Keyword.intern(null, "winner");
        CampsLevelKeyword = Keyword.intern(null, "camps-level");
        EndColumnKeyword = Keyword.intern(null, "end-column");
        WinPointKeyword = Keyword.intern(null, "win-point");
        PassAKeyword = Keyword.intern(null, "pass-a?");
        NextLevelNumKeyword = Keyword.intern(null, "next-level-num");
        CampsKeyword = Keyword.intern(null, "camps");
        FinishOrdersKeyword = Keyword.intern(null, "finish-orders");
        ShouldIncKeyword = Keyword.intern(null, "should-inc");
        ColumnKeyword = Keyword.intern(null, "column");
        UpgradeKeyword = Keyword.intern(null, "upgrade");
        WinCampKeyword = Keyword.intern(null, "win-camp");
        LineKeyword = Keyword.intern(null, "line");
        CurrCampKeyword = Keyword.intern(null, "curr-camp");
        LevelNumKeyword = Keyword.intern(null, "level-num");
        EndLineKeyword = Keyword.intern(null, "end-line");
        DoubleDownKeyword = Keyword.intern(null, "double-down?");
        StartColumnKeyword = Keyword.intern(null, "start-column");
        ActualIncKeyword = Keyword.intern(null, "actual-inc");
        ProgressKeyword = Keyword.intern(null, "progress");
        LevelCardNumKeyword = Keyword.intern(null, "level-card-num");
        NextProgressKeyword = Keyword.intern(null, "next-progress");
        NextCampKeyword = Keyword.intern(null, "next-camp");
        WinCampVar = RT.var("nornerio.gd.core", "win-camp");
        FinishOrdersVar = RT.var("nornerio.gd.core", "finish-orders");
        AssocVar = RT.var("clojure.core", "assoc");
        RepeatVar = RT.var("clojure.core", "repeat");
        SeqVar = RT.var("clojure.core", "seq");
        SortVar = RT.var("clojure.core", "sort");
        ZipmapVar = RT.var("clojure.core", "zipmap");
        CanPassAVar = RT.var("nornerio.gd.core", "can-pass-a?");
        IsSeqVar = RT.var("clojure.core", "seq?");
        DoubleDownVar = RT.var("nornerio.gd.core", "double-down?");
        IncLevelsVar = RT.var("nornerio.gd.core", "inc-levels");
        WinPointVar = RT.var("nornerio.gd.core", "win-point");
        VecVar = RT.var("clojure.core", "vec");
        GetInVar = RT.var("clojure.core", "get-in");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public GameResultFunction()
    {
    }

    /// <summary>
    /// Clojure truthiness: false and null are false, and every other value is true.
    /// </summary>
    private static bool IsTruthy(object value)
    {
        return value is bool ? (bool)value : value != null;
    }

    /// <summary>
    /// Lets callers pass a keyword-argument seq as well as a map. A seq such as (:camps x
    /// :curr-camp y) is paired by PersistentHashMap.create into {:camps x, :curr-camp y}. Maps and
    /// vectors pass through untouched.
    /// </summary>
    private static object ToMap(object value)
    {
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(value);
        return IsTruthy(isSeq)
            ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)value))
            : value;
    }

    public override object invoke(object game, object players)
    {
        object gameMap = ToMap(game);
        object camps = RT.get(gameMap, CampsKeyword);
        object currCamp = RT.get(gameMap, CurrCampKeyword);
        object levelCardNum = RT.get(gameMap, LevelCardNumKeyword);
        object progress = RT.get(gameMap, ProgressKeyword);
        // Finish orders depend only on players. They feed the win point, double-down and the
        // recorded :pre-finish-orders.
        object finishOrders = ((IFn)FinishOrdersVar.getRawRoot()).invoke(players);

        // GameProgress gets the game's progress and level card number through fields before use.
        // It is later called with the winning camp to supply the level that inc-levels starts
        // from.
        GameProgress progressFn = new GameProgress();
        progressFn.progress = progress;
        progressFn.DefaultLevel = levelCardNum;
        IFn progressOf = (IFn)((IObj)progressFn).withMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
            LineKeyword, 198,
            ColumnKeyword, 28,
            SourceSpanKeyword, RT.mapUniqueKeys(new object[] {
                StartLineKeyword, 198,
                StartColumnKeyword, 28,
                EndLineKeyword, 198,
                EndColumnKeyword, 91 }) }));

        // Order matters: winCamp is needed by both win-point and can-pass-a?, and winPoint is
        // needed by can-pass-a?.
        object winCamp = ((IFn)WinCampVar.getRawRoot()).invoke(players, camps);
        object winPoint = ((IFn)WinPointVar.getRawRoot()).invoke(winCamp, finishOrders);
        object passA = ((IFn)CanPassAVar.getRawRoot()).invoke(currCamp, levelCardNum, winCamp, winPoint);
        IFn merge = (IFn)MergeVar.getRawRoot();
        // :winner is the winning camp sorted into a vector, so its order does not depend on how
        // the camp was built. :win-camp keeps the unsorted value.
        object result = RT.mapUniqueKeys(new object[] {
            FinishOrdersKeyword, finishOrders,
            WinPointKeyword, winPoint,
            WinCampKeyword, winCamp,
            WinnerKeyword, ((IFn)VecVar.getRawRoot()).invoke(((IFn)SortVar.getRawRoot()).invoke(winCamp)),
            DoubleDownKeyword, ((IFn)DoubleDownVar.getRawRoot()).invoke(finishOrders, winCamp),
            PassAKeyword, passA });

        object upgrade = null;
        // When passA is truthy, upgrade stays null. merge with a null second argument returns
        // result as is, so the output then has no :upgrade key.
        if (!IsTruthy(passA))
        {
            // The inc-levels result also goes through ToMap, so it may come back as either a map
            // or a key/value seq. Only its :level-num and :actual-inc are read.
            object levels = ToMap(((IFn)IncLevelsVar.getRawRoot()).invoke(progressOf.invoke(winCamp), winPoint));
            object levelNum = RT.get(levels, LevelNumKeyword);
            object actualInc = RT.get(levels, ActualIncKeyword);
            IFn assoc = (IFn)AssocVar.getRawRoot();
            // Calling a keyword on a null progress gives null. That takes the fallback branch
            // below.
            object campsLevel = ((IFn)CampsLevelKeyword).invoke(progress);
            // Without a camps-level map yet, one is built by zipping camps with (repeat 2
            // levelCardNum). For camps [c1 c2] and level 2 this gives {c1 2, c2 2}. zipmap stops
            // at the shorter input, so only the first two camps get entries. The winning camp's
            // entry is then replaced with levelNum.
            object nextCampsLevel = assoc.invoke(
                IsTruthy(campsLevel)
                    ? campsLevel
                    : ((IFn)ZipmapVar.getRawRoot()).invoke(camps, ((IFn)RepeatVar.getRawRoot()).invoke(2L, levelCardNum)),
                winCamp,
                levelNum);
            // :should-inc is the raw win point. :actual-inc is whatever inc-levels allowed, which
            // the doc string says is capped at A. :next-progress makes the winner the current camp
            // and stores this deal's finish orders as :pre-finish-orders.
            upgrade = RT.mapUniqueKeys(new object[] {
                UpgradeKeyword, RT.mapUniqueKeys(new object[] {
                    ShouldIncKeyword, winPoint,
                    ActualIncKeyword, actualInc,
                    NextLevelNumKeyword, levelNum,
                    NextCampKeyword, winCamp,
                    NextProgressKeyword, RT.mapUniqueKeys(new object[] {
                        CurrCampKeyword, winCamp,
                        CampsLevelKeyword, nextCampsLevel,
                        PreFinishOrdersKeyword, finishOrders }) }) });
        }
        return merge.invoke(result, upgrade);
    }

    public override bool HasArity(int arity)
    {
        // Only the two-argument form (game, players) is supported.
        return arity == 2;
    }
}

namespace a.gd
{
    public static class core_expr_28
    {
        public static void eval()
        {
            Var gameResult = RT.var("nornerio.gd.core", "game-result");
            gameResult.bindRoot(new GameResultFunction());
            // The arglists record that the game argument is destructured for camps, curr-camp,
            // level-card-num and progress.
            gameResult.setMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
                Keyword.intern(null, "arglists"), PersistentList.create(new object[] {
                    RT.vector(new object[] {
                        RT.mapUniqueKeys(new object[] {
                            Keyword.intern(null, "keys"), RT.vector(new object[] {
                                Symbol.intern(null, "camps"),
                                Symbol.intern(null, "curr-camp"),
                                Symbol.intern(null, "level-card-num"),
                                Symbol.intern(null, "progress") }) }),
                        Symbol.intern(null, "players") }) }),
                Keyword.intern(null, "doc"), "计算牌局结果，返回值里包括应该升的等级，以及因为A封顶而实际能升的等级",
                Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new object[] {
                    Keyword.intern(null, "start-line"), 194,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 218,
                    Keyword.intern(null, "end-column"), 89 }),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 194,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc" }));
        }
    }
}
