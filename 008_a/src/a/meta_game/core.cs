/*
 * Performs one move of a meta-game as Clojure functions on the CLR, each installed as the root of
 * a namespace var. The advance function moves the held sub-game with the protocol -advance. It
 * then passes the result through four updaters in a fixed order: summary rounds, score, summary
 * final data, and winner. Each updater reads what the earlier ones returned. Every updater takes
 * the pre-move meta-game and destructures its :properties and :history, and two of them rebuild a
 * candidate meta-game to ask -end? whether the whole match is over. The core_expr eval methods
 * bind the vars that the advance function dereferences at call time.
 */
using System.Collections.Generic;
using clojure.lang;
using Magic;

/// <summary>
/// Adds a :final entry to the summary once the whole meta-game has ended, and otherwise returns the
/// summary rounds unchanged. It takes four arguments: the meta-game, the advanced sub-game, the
/// summary rounds and the new score.
/// </summary>
public class UpdateSummaryFinalFunction : AFunction
{
    /// <summary>
    /// Keywords and vars are resolved once in the static constructor. Vars are dereferenced through
    /// getRawRoot on each call, so if a var's root is rebound later, the next call uses the new
    /// root.
    /// </summary>
    static readonly Keyword PropertiesKeyword;
    static readonly Keyword TieKeyword;
    static readonly Keyword StartLineKeyword;
    static readonly Keyword SourceSpanKeyword;
    static readonly Keyword ElseKeyword;
    static readonly Keyword WinnerKeyword;
    static readonly Keyword LoserKeyword;
    static readonly Keyword WinOrderKeyword;
    static readonly Keyword EndColumnKeyword;
    static readonly Keyword HistoryKeyword;
    static readonly Keyword FinalKeyword;
    static readonly Keyword ColumnKeyword;
    static readonly Keyword RecordsKeyword;
    static readonly Keyword SummaryKeyword;
    static readonly Keyword RoundRoleKeyword;
    static readonly Keyword LineKeyword;
    static readonly Keyword ScoreKeyword;
    static readonly Keyword EndLineKeyword;
    static readonly Keyword StartColumnKeyword;
    static readonly Keyword PlayersKeyword;
    static readonly Keyword RoundsKeyword;
    static readonly Var SelectKeysVar;
    static readonly Var AssocVar;
    static readonly Var EndCheckVar;
    static readonly Var MetaGameCtorVar;
    static readonly Var SeqVar;
    static readonly Var EqualVar;
    static readonly Var SortVar;
    static readonly Var MapvVar;
    static readonly Var DistinctVar;
    static readonly Var CountVar;
    static readonly Var IsSeqVar;
    static readonly Var VecVar;
    static readonly Var MergeVar;
    static readonly Var LastVar;
    static readonly Var IsNegativeVar;
    public UpdateSummaryFinalFunction() : base() { }
    static UpdateSummaryFinalFunction() {
        PropertiesKeyword = ((Keyword)(RT.keyword(null, "properties")));
        TieKeyword = ((Keyword)(RT.keyword(null, "tie")));
        StartLineKeyword = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKeyword = ((Keyword)(RT.keyword(null, "source-span")));
        ElseKeyword = ((Keyword)(RT.keyword(null, "else")));
        WinnerKeyword = ((Keyword)(RT.keyword(null, "winner")));
        LoserKeyword = ((Keyword)(RT.keyword(null, "loser")));
        WinOrderKeyword = ((Keyword)(RT.keyword(null, "win-order")));
        EndColumnKeyword = ((Keyword)(RT.keyword(null, "end-column")));
        HistoryKeyword = ((Keyword)(RT.keyword(null, "history")));
        FinalKeyword = ((Keyword)(RT.keyword(null, "final")));
        ColumnKeyword = ((Keyword)(RT.keyword(null, "column")));
        RecordsKeyword = ((Keyword)(RT.keyword(null, "records")));
        SummaryKeyword = ((Keyword)(RT.keyword(null, "summary")));
        RoundRoleKeyword = ((Keyword)(RT.keyword(null, "round-role")));
        LineKeyword = ((Keyword)(RT.keyword(null, "line")));
        ScoreKeyword = ((Keyword)(RT.keyword(null, "score")));
        EndLineKeyword = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKeyword = ((Keyword)(RT.keyword(null, "start-column")));
        PlayersKeyword = ((Keyword)(RT.keyword(null, "players")));
        RoundsKeyword = ((Keyword)(RT.keyword(null, "rounds")));
        SelectKeysVar = (RT.var("clojure.core", "select-keys"));
        AssocVar = (RT.var("clojure.core", "assoc"));
        EndCheckVar = (RT.var("norsavel.game-protocols.game", "-end?"));
        MetaGameCtorVar = (RT.var("norsavel.meta-game.core", "->MetaGame"));
        SeqVar = (RT.var("clojure.core", "seq"));
        EqualVar = (RT.var("clojure.core", "="));
        SortVar = (RT.var("clojure.core", "sort"));
        MapvVar = (RT.var("clojure.core", "mapv"));
        DistinctVar = (RT.var("clojure.core", "distinct"));
        CountVar = (RT.var("clojure.core", "count"));
        IsSeqVar = (RT.var("clojure.core", "seq?"));
        VecVar = (RT.var("clojure.core", "vec"));
        MergeVar = (RT.var("clojure.core", "merge"));
        LastVar = (RT.var("clojure.core", "last"));
        IsNegativeVar = (RT.var("clojure.core", "neg?"));
    }
    public override object invoke(object metaGame, object newSubGame, object summaryRounds, object newScore)
    {
        // Mirrors Clojure map destructuring of the first argument. When it is a seq, its items are
        // read as alternating keys and values, so (:properties p :history h) becomes {:properties
        // p :history h}. Any other value, including a record or map, is used directly.
        object metaGameArg = metaGame;
        object isSeqResult = ((IFn)IsSeqVar.getRawRoot()).invoke(metaGameArg);
        bool isSeq;
        // Clojure truthiness: a non-boolean result counts as true unless it is null, so only false
        // and null select the non-seq path.
        if (!((isSeqResult is bool))) {
            isSeq = isSeqResult != null;
        } else {
            isSeq = ((bool)isSeqResult);
        }
        object destructured;
        if (!isSeq) {
            destructured = metaGameArg;
        } else {
            destructured = PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)metaGameArg)))));
        }
        object metaGameMap = destructured;
        object properties = RT.get(metaGameMap, PropertiesKeyword);
        object history = RT.get(metaGameMap, HistoryKeyword);
        IFn merge = ((IFn)(MergeVar.getRawRoot()));
        object summary = summaryRounds;
        // Rebuilds a meta-game from the advanced sub-game, the same properties and a history whose
        // :score and :summary already hold this move's values. -end? therefore judges the state
        // after the move, not the stored one.
        object endedResult = ((IFn)EndCheckVar.getRawRoot()).invoke(((IFn)MetaGameCtorVar.getRawRoot()).invoke(newSubGame, properties, ((IFn)AssocVar.getRawRoot()).invoke(history, ScoreKeyword, newScore, SummaryKeyword, summaryRounds)));
        bool ended;
        if (!((endedResult is bool))) {
            ended = endedResult != null;
        } else {
            ended = ((bool)endedResult);
        }
        APersistentMap finalData;
        // While the match is not over, finalData stays null, and the merge at the end then leaves
        // the summary as it was.
        if (!ended) {
            finalData = null;
        } else {
            // Prepares a two-slot array for {:final ...} and, nested in it, one for {:players
            // ...}. Slot 1 of each is filled only after the players vector below has been
            // computed.
            object[] finalEntries = new object[2];
            finalEntries[0] = FinalKeyword;
            object[] finalTarget = finalEntries;
            int finalIndex = 1;
            object[] playersEntries = new object[2];
            playersEntries[0] = PlayersKeyword;
            object[] playersTarget = playersEntries;
            int playersIndex = 1;
            // Picks the branch by the number of records under :rounds of the new score. Exactly
            // one record (RT.count compared with the long 1) takes the single-round branch, and
            // zero or several take the multi-round branch.
            bool singleRound = 1L == RT.count(RecordsKeyword.invoke(RoundsKeyword.invoke(newScore)));
            object players;
            if (!singleRound) {
                // finalScores is the :final collection of the new score. winOrder is those values
                // sorted with ReverseComparer, with duplicates dropped, as a vector, so equal
                // scores share one entry; if sorting yields [5 5 3], winOrder is [5 3].
                object finalScores = FinalKeyword.invoke(newScore);
                object winOrder = ((IFn)VecVar.getRawRoot()).invoke(((IFn)DistinctVar.getRawRoot()).invoke(((IFn)SortVar.getRawRoot()).invoke(new ReverseComparer(), finalScores)));
                IFn mapv = ((IFn)(MapvVar.getRawRoot()));
                // Each final score is mapped in order through a RoundSummary carrying winOrder.
                // mapv returns a vector with one entry per element of finalScores.
                RoundSummary roundSummary = new RoundSummary();
                roundSummary.winOrder = winOrder;
                IObj summaryFunction = ((IObj)((IObj)roundSummary));
                // Builds a metadata map with :line, :column and :source-span keys and attaches it
                // to the mapping function through withMeta before mapv uses it.
                object[] metaEntries = new object[6];
                metaEntries[0] = LineKeyword;
                metaEntries[1] = 279;
                metaEntries[2] = ColumnKeyword;
                metaEntries[3] = 46;
                metaEntries[4] = SourceSpanKeyword;
                object[] spanTarget = metaEntries;
                int spanIndex = 5;
                object[] spanEntries = new object[8];
                spanEntries[0] = StartLineKeyword;
                spanEntries[1] = 279;
                spanEntries[2] = StartColumnKeyword;
                spanEntries[3] = 46;
                spanEntries[4] = EndLineKeyword;
                spanEntries[5] = 283;
                spanEntries[6] = EndColumnKeyword;
                spanEntries[7] = 85;
                // The nested span map is stored in slot 5 of the metadata array, right after the
                // :source-span key placed in slot 4.
                spanTarget[spanIndex] = RT.mapUniqueKeys(spanEntries);
                players = mapv.invoke(summaryFunction.withMeta(((IPersistentMap)(RT.mapUniqueKeys(metaEntries)))), finalScores);
            } else {
                // Single-round branch: takes :players from the last record of the summary rounds'
                // :rounds :records and maps SelectRoundKeys over them. The record count comes from
                // the new score, but the players come from the summary rounds passed in.
                players = ((IFn)MapvVar.getRawRoot()).invoke(new SelectRoundKeys(), PlayersKeyword.invoke(((IFn)LastVar.getRawRoot()).invoke(RecordsKeyword.invoke(RoundsKeyword.invoke(summaryRounds)))));
            }
            // The players vector is stored in slot 1 of the players array, and that map in turn
            // fills slot 1 of the final array, giving {:final {:players players}}.
            playersTarget[playersIndex] = players;
            finalTarget[finalIndex] = RT.mapUniqueKeys(playersEntries);
            finalData = ((APersistentMap)(RT.mapUniqueKeys(finalEntries)));
        }
        // Merging with a null map returns the summary as it was. When the match has ended, :final
        // is added, or replaced if already present.
        return merge.invoke(summary, finalData);
    }
    /// <summary>
    /// Only four arguments are supported, matching the single invoke overload.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 4) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game
{
    /// <summary>
    /// Binds a new summary-final instance as the var's root and attaches arglists, doc and position
    /// metadata. Code that fetches the root at call time gets this instance only after eval has
    /// run.
    /// </summary>
    public static class core_expr_16
    {
        public static void eval()
        {
            Var v = ((Var)(RT.var("norsavel.meta-game.core", "update-summary-final")));
            v.bindRoot(new UpdateSummaryFinalFunction());
            v.setMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[12]
            {
                RT.keyword(null, "arglists"), PersistentList.create((System.Collections.IList)new object[1]
                {
                    RT.vector(RT.mapUniqueKeys(new object[2]
                    {
                        RT.keyword(null, "keys"), RT.vector(Symbol.intern(null, "properties"), Symbol.intern(null, "history"))
                    }), Symbol.intern(null, "new-sub-game"), Symbol.intern(null, "summary-rounds"), Symbol.intern(null, "new-score"))
                }), RT.keyword(null, "doc"), "update final data of summary", RT.keyword(null, "source-span"), RT.mapUniqueKeys(new object[8]
                {
                    RT.keyword(null, "start-line"), 268, RT.keyword(null, "start-column"), 2, RT.keyword(null, "end-line"), 283, RT.keyword(null, "end-column"), 94
                }), RT.keyword(null, "column"), 2, RT.keyword(null, "line"), 268, RT.keyword(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"
            }))));
        }
    }
}

/// <summary>
/// Computes the new score. It builds a scoring function from the :score-strategy property and
/// applies it to the stored score, the sub-game's own score, the summary rounds and the sub-game's
/// end flag.
/// </summary>
public class UpdateScoreFunction : AFunction
{
    static readonly Keyword PropertiesKeyword;
    static readonly Keyword HistoryKeyword;
    static readonly Keyword ScoreKeyword;
    static readonly Keyword ScoreStrategyKeyword;
    static readonly Var EndCheckVar;
    static readonly Var ScoreVar;
    static readonly Var SeqVar;
    static readonly Var IsSeqVar;
    static readonly Var MkScoreVar;
    public UpdateScoreFunction() : base() { }
    static UpdateScoreFunction() {
        PropertiesKeyword = ((Keyword)(RT.keyword(null, "properties")));
        HistoryKeyword = ((Keyword)(RT.keyword(null, "history")));
        ScoreKeyword = ((Keyword)(RT.keyword(null, "score")));
        ScoreStrategyKeyword = ((Keyword)(RT.keyword(null, "score-strategy")));
        EndCheckVar = (RT.var("norsavel.game-protocols.game", "-end?"));
        ScoreVar = (RT.var("norsavel.game-protocols.game", "-score"));
        SeqVar = (RT.var("clojure.core", "seq"));
        IsSeqVar = (RT.var("clojure.core", "seq?"));
        MkScoreVar = (RT.var("norsavel.meta-game.score.core", "mk-score"));
    }
    public override object invoke(object metaGame, object newSubGame, object summaryRounds)
    {
        object metaGameArg = metaGame;
        object isSeqResult = ((IFn)IsSeqVar.getRawRoot()).invoke(metaGameArg);
        // Same seq-to-map destructuring as the other functions, applied first to the meta-game and
        // then to its properties map.
        object metaGameMap = (((isSeqResult is bool) ? ((bool)isSeqResult) : isSeqResult != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)metaGameArg))))) : metaGameArg;
        object properties = RT.get(metaGameMap, PropertiesKeyword);
        object history = RT.get(metaGameMap, HistoryKeyword);
        object propertiesArg = properties;
        object propertiesIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(propertiesArg);
        object propertiesMap = (((propertiesIsSeq is bool) ? ((bool)propertiesIsSeq) : propertiesIsSeq != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)propertiesArg))))) : propertiesArg;
        // A missing :score-strategy gives null, which is handed to mk-score as is.
        object scoreStrategy = RT.get(propertiesMap, ScoreStrategyKeyword);
        // The end flag is passed on as returned by -end?, not converted to a bool, so the scoring
        // function applies its own truthiness to it.
        object ended = ((IFn)EndCheckVar.getRawRoot()).invoke(newSubGame);
        object score = ScoreKeyword.invoke(history);
        object subGameScore = ((IFn)ScoreVar.getRawRoot()).invoke(newSubGame);
        // mk-score returns a function, which is called with four arguments in this order: stored
        // score, sub-game score, summary rounds, end flag.
        object scoreFunction = ((IFn)MkScoreVar.getRawRoot()).invoke(scoreStrategy);
        return ((IFn)(scoreFunction)).invoke(score, subGameScore, summaryRounds, ended);
    }
    /// <summary>
    /// Three arguments only: meta-game, advanced sub-game and summary rounds.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 3) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game
{
    /// <summary>
    /// Installs the score updater in its var with arglists, doc and position metadata; the arglists
    /// also record the :as name for the meta-game.
    /// </summary>
    public static class core_expr_17
    {
        public static void eval()
        {
            Var v = ((Var)(RT.var("norsavel.meta-game.core", "update-score")));
            v.bindRoot(new UpdateScoreFunction());
            v.setMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[12]
            {
                RT.keyword(null, "arglists"), PersistentList.create((System.Collections.IList)new object[1]
                {
                    RT.vector(RT.mapUniqueKeys(new object[4]
                    {
                        RT.keyword(null, "keys"), RT.vector(Symbol.intern(null, "properties"), Symbol.intern(null, "history")), RT.keyword(null, "as"), Symbol.intern(null, "_meta-game")
                    }), Symbol.intern(null, "new-sub-game"), Symbol.intern(null, "summary-rounds"))
                }), RT.keyword(null, "doc"), "update score data", RT.keyword(null, "source-span"), RT.mapUniqueKeys(new object[8]
                {
                    RT.keyword(null, "start-line"), 285, RT.keyword(null, "start-column"), 2, RT.keyword(null, "end-line"), 293, RT.keyword(null, "end-column"), 73
                }), RT.keyword(null, "column"), 2, RT.keyword(null, "line"), 285, RT.keyword(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"
            }))));
        }
    }
}

/// <summary>
/// Function handed to update-in: it turns the current value into a vector and appends
/// appendedValue. Because vec of null is an empty vector, a missing path yields a one-item vector:
/// null becomes [x], and the list (a b) becomes [a b x].
/// </summary>
public class AppendToVectorFunction : AFunction
{
    static readonly Var ConjVar;
    static readonly Var VecVar;
    /// <summary>
    /// Must be set after construction and before invoke; if it is left unset, null is appended.
    /// </summary>
    internal object appendedValue;
    public AppendToVectorFunction() : base() { }
    static AppendToVectorFunction() {
        ConjVar = (RT.var("clojure.core", "conj"));
        VecVar = (RT.var("clojure.core", "vec"));
    }
    public override object invoke(object values)
    {
        return ((IFn)ConjVar.getRawRoot()).invoke(((IFn)VecVar.getRawRoot()).invoke(values), appendedValue);
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Two-argument predicate used as the comparator of sort-by. It answers false for every pair of
/// arguments.
/// </summary>
public class AlwaysFalseComparer : AFunction, Magic.Function<bool, object, object>
{
    static readonly Var NotVar;
    public AlwaysFalseComparer() : base() { }
    static AlwaysFalseComparer() {
        NotVar = (RT.var("clojure.core", "not"));
    }
    /// <summary>
    /// A boolean comparator that is false in both directions makes every pair compare as equal.
    /// Because Clojure's sort is stable, sort-by therefore keeps the input order.
    /// </summary>
    public bool invokeTyped(object left, object right)
    {
        Util.compare(right, left);
        return (1 == 0);
    }
    /// <summary>
    /// Boxes the typed result into the shared Clojure boolean constants.
    /// </summary>
    public override object invoke(object left, object right)
    {
        return invokeTyped(left, right) ? Constants.True : Constants.False;
    }
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Filter predicate over [index win-order round-role] triples. It is true when the last element,
/// the round role, equals :winner.
/// </summary>
public class IsLastRoundWinner : AFunction
{
    static readonly Keyword WinnerKeyword;
    static readonly Var EqualVar;
    static readonly Var LastVar;
    public IsLastRoundWinner() : base() { }
    static IsLastRoundWinner() {
        WinnerKeyword = ((Keyword)(RT.keyword(null, "winner")));
        EqualVar = (RT.var("clojure.core", "="));
        LastVar = (RT.var("clojure.core", "last"));
    }
    /// <summary>
    /// The comparison goes through clojure.core/=, so the value must be the same :winner keyword,
    /// not a string or a symbol.
    /// </summary>
    public override object invoke(object entry)
    {
        return ((IFn)EqualVar.getRawRoot()).invoke(WinnerKeyword, ((IFn)LastVar.getRawRoot()).invoke(entry));
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Function for map-indexed: turns a player record and its position into [position win-order
/// round-role]. A seq record is destructured into a map first, and missing keys give null entries.
/// </summary>
public class OrderRoleSelector : AFunction
{
    static readonly Keyword WinOrderKeyword;
    static readonly Keyword RoundRoleKeyword;
    static readonly Var SeqVar;
    static readonly Var IsSeqVar;
    public OrderRoleSelector() : base() { }
    static OrderRoleSelector() {
        WinOrderKeyword = ((Keyword)(RT.keyword(null, "win-order")));
        RoundRoleKeyword = ((Keyword)(RT.keyword(null, "round-role")));
        SeqVar = (RT.var("clojure.core", "seq"));
        IsSeqVar = (RT.var("clojure.core", "seq?"));
    }
    public APersistentVector invokeTyped(object pos, object record)
    {
        object recordArg = record;
        object isSeqResult = ((IFn)IsSeqVar.getRawRoot()).invoke(recordArg);
        object recordMap = (((isSeqResult is bool) ? ((bool)isSeqResult) : isSeqResult != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)recordArg))))) : recordArg;
        object roundRole = RoundRoleKeyword.invoke(recordMap);
        object winOrder = WinOrderKeyword.invoke(recordMap);
        // For example, position 2 with {:win-order 1 :round-role :winner} gives [2 1 :winner].
        return ((APersistentVector)(RT.vector(pos, winOrder, roundRole)));
    }
    /// <summary>
    /// The untyped entry point delegates to invokeTyped, and the vector is returned as an object.
    /// </summary>
    public override object invoke(object pos, object record)
    {
        return invokeTyped(pos, record);
    }
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Updates the :winner history entry. When the sub-game has ended, its final result is appended to
/// the round records. When the whole meta-game has ended, :final is added with the positions of the
/// winning players.
/// </summary>
public class UpdateWinnerFunction : AFunction
{
    static readonly Keyword PropertiesKeyword;
    static readonly Keyword StartLineKeyword;
    static readonly Keyword SourceSpanKeyword;
    static readonly Keyword WinnerKeyword;
    static readonly Keyword WinOrderKeyword;
    static readonly Keyword EndColumnKeyword;
    static readonly Keyword HistoryKeyword;
    static readonly Keyword FinalKeyword;
    static readonly Keyword ColumnKeyword;
    static readonly Keyword RecordsKeyword;
    static readonly Keyword RoundRoleKeyword;
    static readonly Keyword LineKeyword;
    static readonly Keyword ScoreKeyword;
    static readonly Keyword EndLineKeyword;
    static readonly Keyword StartColumnKeyword;
    static readonly Keyword PlayersKeyword;
    static readonly Keyword RoundsKeyword;
    static readonly Var ConjVar;
    static readonly Var SortByVar;
    static readonly Var AssocVar;
    static readonly Var NotVar;
    static readonly Var EndCheckVar;
    static readonly Var MetaGameCtorVar;
    static readonly Var SeqVar;
    static readonly Var EqualVar;
    static readonly Var FilterVar;
    static readonly Var MapvVar;
    static readonly Var WinnerVar;
    static readonly Var IsSeqVar;
    static readonly Var MapIndexedVar;
    static readonly Var SecondVar;
    static readonly Var VecVar;
    static readonly Var GetInVar;
    static readonly Var MergeVar;
    static readonly Var FirstVar;
    static readonly Var LastVar;
    static readonly Var UpdateInVar;
    public UpdateWinnerFunction() : base() { }
    static UpdateWinnerFunction() {
        PropertiesKeyword = ((Keyword)(RT.keyword(null, "properties")));
        StartLineKeyword = ((Keyword)(RT.keyword(null, "start-line")));
        SourceSpanKeyword = ((Keyword)(RT.keyword(null, "source-span")));
        WinnerKeyword = ((Keyword)(RT.keyword(null, "winner")));
        WinOrderKeyword = ((Keyword)(RT.keyword(null, "win-order")));
        EndColumnKeyword = ((Keyword)(RT.keyword(null, "end-column")));
        HistoryKeyword = ((Keyword)(RT.keyword(null, "history")));
        FinalKeyword = ((Keyword)(RT.keyword(null, "final")));
        ColumnKeyword = ((Keyword)(RT.keyword(null, "column")));
        RecordsKeyword = ((Keyword)(RT.keyword(null, "records")));
        RoundRoleKeyword = ((Keyword)(RT.keyword(null, "round-role")));
        LineKeyword = ((Keyword)(RT.keyword(null, "line")));
        ScoreKeyword = ((Keyword)(RT.keyword(null, "score")));
        EndLineKeyword = ((Keyword)(RT.keyword(null, "end-line")));
        StartColumnKeyword = ((Keyword)(RT.keyword(null, "start-column")));
        PlayersKeyword = ((Keyword)(RT.keyword(null, "players")));
        RoundsKeyword = ((Keyword)(RT.keyword(null, "rounds")));
        ConjVar = (RT.var("clojure.core", "conj"));
        SortByVar = (RT.var("clojure.core", "sort-by"));
        AssocVar = (RT.var("clojure.core", "assoc"));
        NotVar = (RT.var("clojure.core", "not"));
        EndCheckVar = (RT.var("norsavel.game-protocols.game", "-end?"));
        MetaGameCtorVar = (RT.var("norsavel.meta-game.core", "->MetaGame"));
        SeqVar = (RT.var("clojure.core", "seq"));
        EqualVar = (RT.var("clojure.core", "="));
        FilterVar = (RT.var("clojure.core", "filter"));
        MapvVar = (RT.var("clojure.core", "mapv"));
        WinnerVar = (RT.var("norsavel.game-protocols.game", "-winner"));
        IsSeqVar = (RT.var("clojure.core", "seq?"));
        MapIndexedVar = (RT.var("clojure.core", "map-indexed"));
        SecondVar = (RT.var("clojure.core", "second"));
        VecVar = (RT.var("clojure.core", "vec"));
        GetInVar = (RT.var("clojure.core", "get-in"));
        MergeVar = (RT.var("clojure.core", "merge"));
        FirstVar = (RT.var("clojure.core", "first"));
        LastVar = (RT.var("clojure.core", "last"));
        UpdateInVar = (RT.var("clojure.core", "update-in"));
    }
    public override object invoke(object metaGame, object newSubGame, object newSummary, object newScore)
    {
        object metaGameArg = metaGame;
        object isSeqResult = ((IFn)IsSeqVar.getRawRoot()).invoke(metaGameArg);
        object metaGameMap = (((isSeqResult is bool) ? ((bool)isSeqResult) : isSeqResult != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)metaGameArg))))) : metaGameArg;
        object properties = RT.get(metaGameMap, PropertiesKeyword);
        object history = RT.get(metaGameMap, HistoryKeyword);
        object historyArg = history;
        object historyIsSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(historyArg);
        // The history is destructured the same way to read :winner. That value may be null before
        // any round has been recorded.
        object historyMap = (((historyIsSeq is bool) ? ((bool)historyIsSeq) : historyIsSeq != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)historyArg))))) : historyArg;
        object winner = RT.get(historyMap, WinnerKeyword);
        object ended = ((IFn)EndCheckVar.getRawRoot()).invoke(newSubGame);
        // Read before the end test, but used only on the branch where the sub-game has ended.
        object subGameFinal = FinalKeyword.invoke(((IFn)WinnerVar.getRawRoot()).invoke(newSubGame));
        object endedTest = ended;
        object updatedWinner;
        // When the sub-game has not ended, the stored winner data is carried over unchanged.
        if (!((ended is bool) ? ((bool)endedTest) : endedTest != null)) {
            updatedWinner = winner;
        } else {
            // update-in creates missing maps along [:rounds :records], so a null winner becomes
            // {:rounds {:records [f]}}. Existing records get f appended at the end.
            IFn updateIn = ((IFn)(UpdateInVar.getRawRoot()));
            object winnerTarget = winner;
            APersistentVector recordsPath = ((APersistentVector)(RT.vector(RoundsKeyword, RecordsKeyword)));
            AppendToVectorFunction appendRecord = new AppendToVectorFunction();
            // The field is set before update-in runs the function, which makes the appended value
            // this sub-game's :final result.
            appendRecord.appendedValue = subGameFinal;
            updatedWinner = updateIn.invoke(winnerTarget, recordsPath, appendRecord);
        }
        object winnerData = updatedWinner;
        IFn merge = ((IFn)(MergeVar.getRawRoot()));
        object mergeTarget = winnerData;
        // This end check uses a history with only :score replaced. The summary-final function, by
        // contrast, also sets :summary before asking -end?.
        object metaGameEnded = ((IFn)EndCheckVar.getRawRoot()).invoke(((IFn)MetaGameCtorVar.getRawRoot()).invoke(newSubGame, properties, ((IFn)AssocVar.getRawRoot()).invoke(history, ScoreKeyword, newScore)));
        // If the meta-game ended, :final holds the positions in newSummary's [:final :players]
        // whose round-role is :winner, kept in their original order; roles [:loser :winner
        // :winner] give [1 2]. This relies on the summary-final step having written :final
        // :players. Otherwise the merge with null leaves winnerData as it was.
        return merge.invoke(mergeTarget, (((metaGameEnded is bool) ? ((bool)metaGameEnded) : metaGameEnded != null) ? ((APersistentMap)(RT.mapUniqueKeys(new object[2]
        {
            FinalKeyword, ((IFn)MapvVar.getRawRoot()).invoke(FirstVar.getRawRoot(), ((IFn)SortByVar.getRawRoot()).invoke(SecondVar.getRawRoot(), new AlwaysFalseComparer(), ((IFn)FilterVar.getRawRoot()).invoke(new IsLastRoundWinner(), ((IFn)MapIndexedVar.getRawRoot()).invoke(((IObj)(new OrderRoleSelector())).withMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[6]
            {
                LineKeyword, 307, ColumnKeyword, 41, SourceSpanKeyword, RT.mapUniqueKeys(new object[8]
                {
                    StartLineKeyword, 307, StartColumnKeyword, 41, EndLineKeyword, 307, EndColumnKeyword, 108
                })
            })))), ((IFn)GetInVar.getRawRoot()).invoke(newSummary, ((APersistentVector)(RT.vector(FinalKeyword, PlayersKeyword))))))))
        }))) : null));
    }
    /// <summary>
    /// Four arguments: meta-game, advanced sub-game, new summary and new score.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 4) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game
{
    /// <summary>
    /// Installs the winner updater in its var with arglists, doc and position metadata. It must run
    /// before the advance function's first call.
    /// </summary>
    public static class core_expr_18
    {
        public static void eval()
        {
            Var v = ((Var)(RT.var("norsavel.meta-game.core", "update-winner")));
            v.bindRoot(new UpdateWinnerFunction());
            v.setMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[12]
            {
                RT.keyword(null, "arglists"), PersistentList.create((System.Collections.IList)new object[1]
                {
                    RT.vector(RT.mapUniqueKeys(new object[2]
                    {
                        RT.keyword(null, "keys"), RT.vector(Symbol.intern(null, "properties"), Symbol.intern(null, "history"))
                    }), Symbol.intern(null, "new-sub-game"), Symbol.intern(null, "new-summary"), Symbol.intern(null, "new-score"))
                }), RT.keyword(null, "doc"), "update winner data", RT.keyword(null, "source-span"), RT.mapUniqueKeys(new object[8]
                {
                    RT.keyword(null, "start-line"), 295, RT.keyword(null, "start-column"), 2, RT.keyword(null, "end-line"), 310, RT.keyword(null, "end-column"), 45
                }), RT.keyword(null, "column"), 2, RT.keyword(null, "line"), 295, RT.keyword(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"
            }))));
        }
    }
}

/// <summary>
/// Applies one move and returns a new meta-game. It is built from the advanced sub-game, the
/// unchanged properties and a history with :score, :summary and :winner replaced.
/// </summary>
public class AdvanceMetaGameFunction : AFunction
{
    static readonly Keyword PropertiesKeyword;
    static readonly Keyword WinnerKeyword;
    static readonly Keyword SubGameKeyword;
    static readonly Keyword HistoryKeyword;
    static readonly Keyword SummaryKeyword;
    static readonly Keyword ScoreKeyword;
    static readonly Var AdvanceVar;
    static readonly Var UpdateScoreVar;
    static readonly Var AssocVar;
    static readonly Var UpdateSummaryRoundsVar;
    static readonly Var UpdateWinnerVar;
    static readonly Var UpdateSummaryFinalVar;
    static readonly Var MetaGameCtorVar;
    static readonly Var SeqVar;
    static readonly Var IsSeqVar;
    public AdvanceMetaGameFunction() : base() { }
    static AdvanceMetaGameFunction() {
        PropertiesKeyword = ((Keyword)(RT.keyword(null, "properties")));
        WinnerKeyword = ((Keyword)(RT.keyword(null, "winner")));
        SubGameKeyword = ((Keyword)(RT.keyword(null, "sub-game")));
        HistoryKeyword = ((Keyword)(RT.keyword(null, "history")));
        SummaryKeyword = ((Keyword)(RT.keyword(null, "summary")));
        ScoreKeyword = ((Keyword)(RT.keyword(null, "score")));
        AdvanceVar = (RT.var("norsavel.game-protocols.game", "-advance"));
        UpdateScoreVar = (RT.var("norsavel.meta-game.core", "update-score"));
        AssocVar = (RT.var("clojure.core", "assoc"));
        UpdateSummaryRoundsVar = (RT.var("norsavel.meta-game.core", "update-summary-rounds"));
        UpdateWinnerVar = (RT.var("norsavel.meta-game.core", "update-winner"));
        UpdateSummaryFinalVar = (RT.var("norsavel.meta-game.core", "update-summary-final"));
        MetaGameCtorVar = (RT.var("norsavel.meta-game.core", "->MetaGame"));
        SeqVar = (RT.var("clojure.core", "seq"));
        IsSeqVar = (RT.var("clojure.core", "seq?"));
    }
    public override object invoke(object metaGame, object move)
    {
        object metaGameArg = metaGame;
        object isSeqResult = ((IFn)IsSeqVar.getRawRoot()).invoke(metaGameArg);
        // The meta-game is destructured the same way, yielding :sub-game, :properties and
        // :history.
        object metaGameMap = (((isSeqResult is bool) ? ((bool)isSeqResult) : isSeqResult != null)) ? PersistentHashMap.create(((ISeq)(((IFn)SeqVar.getRawRoot()).invoke(((ISeq)metaGameArg))))) : metaGameArg;
        // Every updater receives this pre-move value, so each reads the history as it was before
        // the move. They see each other's results only through the explicit arguments.
        object metaGameValue = metaGameMap;
        object subGame = RT.get(metaGameMap, SubGameKeyword);
        object properties = RT.get(metaGameMap, PropertiesKeyword);
        object history = RT.get(metaGameMap, HistoryKeyword);
        // The sub-game advances once, through the -advance protocol function, and that result is
        // passed to every updater.
        object newSubGame = ((IFn)AdvanceVar.getRawRoot()).invoke(subGame, move);
        // The order is fixed by data flow. Summary rounds feed the score, the score feeds
        // summary-final, and summary-final's :final :players plus the score feed the winner.
        // Reordering these calls would hand an updater a null or stale input.
        object summaryRounds = ((IFn)UpdateSummaryRoundsVar.getRawRoot()).invoke(metaGameValue, newSubGame);
        object newScore = ((IFn)UpdateScoreVar.getRawRoot()).invoke(metaGameValue, newSubGame, summaryRounds);
        object newSummary = ((IFn)UpdateSummaryFinalVar.getRawRoot()).invoke(metaGameValue, newSubGame, summaryRounds, newScore);
        // The updater vars are dereferenced here at call time, so the core_expr eval methods must
        // already have bound them.
        object newWinner = ((IFn)UpdateWinnerVar.getRawRoot()).invoke(metaGameValue, newSubGame, newSummary, newScore);
        // Builds a new meta-game rather than changing the old one. All three results are written
        // into the history in one assoc, along with the advanced sub-game.
        return ((IFn)MetaGameCtorVar.getRawRoot()).invoke(newSubGame, properties, ((IFn)AssocVar.getRawRoot()).invoke(history, ScoreKeyword, newScore, SummaryKeyword, newSummary, WinnerKeyword, newWinner));
    }
    /// <summary>
    /// Two arguments: meta-game and move.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }
        return true;
    }
}
