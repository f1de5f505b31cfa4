/*
 * Builds the end-of-game timeline data for the :big-two game type as Clojure persistent maps and
 * vectors, and hooks it into shared game-finish functions. GameResultTimeline and
 * NewGameFinishTimeline are added as :big-two methods of two multimethods, and GameBigWinTimeline
 * becomes the root value of a plain var. Each of the three takes one argument, either a map or a
 * seq of alternating keys and values. It reads a fixed set of keys from it and calls the function
 * values found there against the showed game state. Small helper functions are created per call
 * and handed to clojure.core map or some. All keywords and vars are interned once in static
 * constructors and shared by every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using clojure.lang;
using Magic;
using Var = clojure.lang.Var;
using RT = clojure.lang.RT;
using Symbol = clojure.lang.Symbol;
using Namespace = clojure.lang.Namespace;

/// <summary>
/// Turns the final sub-game score into a one-element vector holding the game-result timeline. Its
/// score-rank entry is a lazy sequence built by mapping a per-call mapper over the player view
/// indexes.
/// </summary>
public class GameResultTimeline : AFunction {
    /// <summary>
    /// Keywords are interned once here, so every call builds and reads maps with the same keyword
    /// instances. Namespaced ones such as design/showed-game-state only match keys written with
    /// that exact namespace, and unqualified ones only match unqualified keys.
    /// </summary>
    internal static Keyword BridgeViewIdKey;
    internal static Keyword BigTwoGameResultKey;
    internal static Keyword BridgeViewHyperlinkTypeKey;
    internal static Keyword HyperlinkTypeKey;
    internal static Keyword StartLineKey;
    internal static Keyword PerformIdKey;
    internal static Keyword FSubGameScoreKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword ShowedGameStateKey;
    internal static Keyword ScoreRankKey;
    internal static Keyword EndColumnKey;
    internal static Keyword DurationKey;
    internal static Keyword FinalKey;
    internal static Keyword TriggersKey;
    internal static Keyword ColumnKey;
    internal static Keyword GameResultTimelineIdKey;
    internal static Keyword TimelineIdKey;
    internal static Keyword LineKey;
    internal static Keyword ActiveKey;
    internal static Keyword NewGameFinishPerformIdKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinksKey;
    internal static Keyword SortIndexKey;
    internal static Keyword GamePlayerViewIndexesKey;
    /// <summary>
    /// RT.var interns the var if it does not exist yet, so this class can load before
    /// score-&gt;rank is defined. The root is read with getRawRoot on each call, so a later
    /// rebinding of the var is picked up without touching this class.
    /// </summary>
    internal static Var ScoreToRankFn;
    internal static Var SeqVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    static GameResultTimeline () {
        BridgeViewIdKey = (Keyword) Keyword.intern((string) null, "bridge-view-id");
        BigTwoGameResultKey = (Keyword) Keyword.intern("bridge-view-id", "big-two-game-result");
        BridgeViewHyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink.type", "bridge-view");
        HyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink", "type");
        StartLineKey = (Keyword) Keyword.intern((string) null, "start-line");
        PerformIdKey = (Keyword) Keyword.intern((string) null, "perform-id");
        FSubGameScoreKey = (Keyword) Keyword.intern("design", "f-sub-game-score");
        SourceSpanKey = (Keyword) Keyword.intern((string) null, "source-span");
        ShowedGameStateKey = (Keyword) Keyword.intern("design", "showed-game-state");
        ScoreRankKey = (Keyword) Keyword.intern((string) null, "score-rank");
        EndColumnKey = (Keyword) Keyword.intern((string) null, "end-column");
        DurationKey = (Keyword) Keyword.intern((string) null, "duration");
        FinalKey = (Keyword) Keyword.intern((string) null, "final");
        TriggersKey = (Keyword) Keyword.intern((string) null, "triggers");
        ColumnKey = (Keyword) Keyword.intern((string) null, "column");
        GameResultTimelineIdKey = (Keyword) Keyword.intern("timeline-id", "game-result");
        TimelineIdKey = (Keyword) Keyword.intern((string) null, "timeline-id");
        LineKey = (Keyword) Keyword.intern((string) null, "line");
        ActiveKey = (Keyword) Keyword.intern((string) null, "active");
        NewGameFinishPerformIdKey = (Keyword) Keyword.intern("perform-id", "new-game-finish");
        EndLineKey = (Keyword) Keyword.intern((string) null, "end-line");
        StartColumnKey = (Keyword) Keyword.intern((string) null, "start-column");
        HyperlinksKey = (Keyword) Keyword.intern((string) null, "hyperlinks");
        SortIndexKey = (Keyword) Keyword.intern((string) null, "sort-index");
        GamePlayerViewIndexesKey = (Keyword) Keyword.intern("design", "game-player-view-indexes");
        ScoreToRankFn = RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "score->rank");
        SeqVar = RT.var("clojure.core", "seq");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }
    public GameResultTimeline () {
    }

        /// <summary>
        /// Reads the inputs, ranks the final scores and wraps the result in the fixed timeline
        /// structure. design/f-sub-game-score must hold a one-argument function; a missing key
        /// gives null, and the invoke on it then fails.
        /// </summary>
        public APersistentVector invokeTyped(object argument) {
                                                                                object _ = argument;
                                                                                // Mirrors Clojure map destructuring. A seq argument
                                                                                // is first turned into a hash map of alternating
                                                                                // keys and values, while a map is used as it stands.
                                                                                // For example, the seq (design/showed-game-state s
                                                                                // design/f-sub-game-score f) becomes a two-entry
                                                                                // map.
                                                                                object isSeqArg = ((IFn) IsSeqVar.getRawRoot()).invoke(_);

                                                                                object args = (RT.booleanCast(isSeqArg) ? PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) _)) : _);

                                                                                // A key that is absent from the argument simply
                                                                                // yields null here; only the score function is
                                                                                // required before anything fails.
                                                                                object view_ids = RT.get(args, (object) GamePlayerViewIndexesKey);

                                                                                object showed_game_state = RT.get(args, (object) ShowedGameStateKey);

                                                                                object f_sub_game_score = RT.get(args, (object) FSubGameScoreKey);

                                                                                // The score function is applied to the showed game
                                                                                // state. Its result gets the same seq-or-map
                                                                                // treatment, so :final can be read from either form.
                                                                                object subGameScore = ((IFn) f_sub_game_score).invoke(showed_game_state);

                                                                                object isSeqScore = ((IFn) IsSeqVar.getRawRoot()).invoke(subGameScore);

                                                                                object scores = (RT.booleanCast(isSeqScore) ? PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) subGameScore)) : subGameScore);

                                                                                // A missing :final yields null, and that null is
                                                                                // passed unchanged to score->rank.
                                                                                object final = RT.get(scores, (object) FinalKey);

                                                                                // score->rank is looked up through the var on every
                                                                                // call. Its result is not inspected here, only
                                                                                // stored on the mapper together with the final
                                                                                // scores.
                                                                                object ranks = ((IFn) ScoreToRankFn.getRawRoot()).invoke(final);

                                                                                IFn mapFn = ((IFn) MapVar.getRawRoot());

                                                                                // A fresh mapper is created per call because it
                                                                                // carries this call's final scores and ranks in
                                                                                // fields. Both fields are assigned before the mapper
                                                                                // is handed to map, and nothing changes them
                                                                                // afterwards.
                                                                                RankedResultMapper rankMapper = new RankedResultMapper ();

                                                                                rankMapper.final = final;
                                                                                rankMapper.ranks = ranks;
                                                                                // clojure.core map is lazy, so the mapper runs for
                                                                                // each view index only when the score-rank value is
                                                                                // walked by its consumer, not during this call. The
                                                                                // metadata map attached with withMeta (line, column,
                                                                                // source-span) does not change what map produces. A
                                                                                // null view_ids gives an empty sequence.
                                                                                object result_views = mapFn.invoke((object) ((IObj) ((IObj) rankMapper)).withMeta((IPersistentMap) (APersistentMap) RT.mapUniqueKeys(new object[] {
                           LineKey, (object) 45, ColumnKey, (object) 26, SourceSpanKey, (APersistentMap) RT.mapUniqueKeys(new object[] {
                           StartLineKey, (object) 45, StartColumnKey, (object) 26, EndLineKey, (object) 46, EndColumnKey, (object) 77}
            )}
)), view_ids);

                                                                                // The returned vector always holds exactly one
                                                                                // timeline. It is timeline-id/game-result under
                                                                                // perform-id/new-game-finish, with sort-index 1000
                                                                                // and duration 3000. It has one trigger, which
                                                                                // carries one active bridge-view hyperlink to
                                                                                // bridge-view-id/big-two-game-result whose
                                                                                // score-rank is the lazy result above.
                                                                                return (APersistentVector) RT.vector(new object[] {
                       (APersistentMap) RT.mapUniqueKeys(new object[] {
                    TimelineIdKey, GameResultTimelineIdKey, 
                    PerformIdKey, NewGameFinishPerformIdKey, 
                    SortIndexKey, 1000L, 
                    DurationKey, 3000L, 
                    TriggersKey, (APersistentVector) RT.vector(new object[] {
                                (APersistentMap) RT.mapUniqueKeys(new object[] {
                       HyperlinksKey, (APersistentVector) RT.vector(new object[] {
                                   (APersistentMap) RT.mapUniqueKeys(new object[] {
                          HyperlinkTypeKey, BridgeViewHyperlinkTypeKey, 
                          BridgeViewIdKey, BigTwoGameResultKey, 
                          ActiveKey, Constants.True, 
                          ScoreRankKey, result_views}
            )}
)}
)}
)}
            )}
        );
        }

        /// <summary>
        /// This is the untyped IFn entry point that the multimethod calls. It forwards to
        /// invokeTyped, so the boxed return value is the same vector.
        /// </summary>
        public override Object invoke (Object argument) {
            return invokeTyped (argument);
        }

        /// <summary>
        /// Only the one-argument arity is reported as supported; any other count gives false.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
namespace a.integrated_client.design.game.game_flow {
      /// <summary>
      /// Registers GameResultTimeline under dispatch value :big-two of the game-result-timelines
      /// multimethod.
      /// </summary>
      public static class game_finish_expr_5 {

          /// <summary>
          /// The cast requires that var's root to already be a MultiFn, so the multimethod must be
          /// defined before eval runs. Running eval again replaces the :big-two method with a new
          /// instance.
          /// </summary>
          public static void eval(){
                  ((global::clojure.lang.MultiFn) global::clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-result-timelines").getRawRoot()).addMethod(global::clojure.lang.Keyword.intern(null, "big-two"), new GameResultTimeline());
          }
      }
}
/// <summary>
/// Maps one entry to a three-element vector of its first element followed by two long zeros, so [:p
/// 7] becomes [:p 0 0]. nth is called with a null default, so an empty vector or a null entry
/// yields [null 0 0] instead of throwing.
/// </summary>
public class FirstElementTriple : AFunction {
    internal static Var NthVar;
    static FirstElementTriple () {
        NthVar = RT.var("clojure.core", "nth");
    }
    public FirstElementTriple () {
    }

        public APersistentVector invokeTyped(object entry) {
                                                                                object line = ((IFn) NthVar.getRawRoot()).invoke(entry, (object) 0L, (object) null);

                                                                                return (APersistentVector) RT.vector(new object[] {
                       line, 0L, 
                       0L}
            );
        }

        /// <summary>
        /// Forwards to invokeTyped; map calls this overload once per element.
        /// </summary>
        public override Object invoke (Object entry) {
            return invokeTyped (entry);
        }

        /// <summary>
        /// Only one argument is accepted, matching the single collection passed to map.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
/// <summary>
/// Produces the hyperlink used when a new game finish is done. It is the same bridge-view hyperlink
/// to big-two-game-result that GameResultTimeline builds, but inactive, and every score-rank entry
/// is reduced by FirstElementTriple to [first 0 0]. It returns a bare map under the singular
/// hyperlink key, not a timeline vector.
/// </summary>
public class NewGameFinishTimeline : AFunction {
    internal static Keyword BridgeViewIdKey;
    internal static Keyword BigTwoGameResultKey;
    internal static Keyword BridgeViewHyperlinkTypeKey;
    internal static Keyword HyperlinkTypeKey;
    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword ScoreRankKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword ActiveKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword HyperlinkKey;
    internal static Keyword GamePlayerViewIndexesKey;
    internal static Var SeqVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    static NewGameFinishTimeline () {
        BridgeViewIdKey = (Keyword) Keyword.intern((string) null, "bridge-view-id");
        BigTwoGameResultKey = (Keyword) Keyword.intern("bridge-view-id", "big-two-game-result");
        BridgeViewHyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink.type", "bridge-view");
        HyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink", "type");
        StartLineKey = (Keyword) Keyword.intern((string) null, "start-line");
        SourceSpanKey = (Keyword) Keyword.intern((string) null, "source-span");
        ScoreRankKey = (Keyword) Keyword.intern((string) null, "score-rank");
        EndColumnKey = (Keyword) Keyword.intern((string) null, "end-column");
        ColumnKey = (Keyword) Keyword.intern((string) null, "column");
        LineKey = (Keyword) Keyword.intern((string) null, "line");
        ActiveKey = (Keyword) Keyword.intern((string) null, "active");
        EndLineKey = (Keyword) Keyword.intern((string) null, "end-line");
        StartColumnKey = (Keyword) Keyword.intern((string) null, "start-column");
        HyperlinkKey = (Keyword) Keyword.intern((string) null, "hyperlink");
        GamePlayerViewIndexesKey = (Keyword) Keyword.intern("design", "game-player-view-indexes");
        SeqVar = RT.var("clojure.core", "seq");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
    }
    public NewGameFinishTimeline () {
    }

        /// <summary>
        /// Only design/game-player-view-indexes is read, and other keys in the argument are
        /// ignored. A missing key gives null, which map turns into an empty lazy sequence, so this
        /// call itself does not fail on empty input.
        /// </summary>
        public APersistentMap invokeTyped(object argument) {
                                                                                object _ = argument;
                                                                                object isSeqArg = ((IFn) IsSeqVar.getRawRoot()).invoke(_);

                                                                                // This applies the same seq-to-map conversion as
                                                                                // GameResultTimeline, so callers may pass keyword
                                                                                // arguments or a map.
                                                                                object args = (RT.booleanCast(isSeqArg) ? PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) _)) : _);

                                                                                object view_ids = RT.get(args, (object) GamePlayerViewIndexesKey);

                                                                                // Here active is Constants.False, where
                                                                                // GameResultTimeline sets Constants.True. The
                                                                                // FirstElementTriple is created per call but holds
                                                                                // no state, and its mapping runs lazily when
                                                                                // score-rank is consumed.
                                                                                return (APersistentMap) RT.mapUniqueKeys(new object[] {
                       HyperlinkKey, (APersistentMap) RT.mapUniqueKeys(new object[] {
                    HyperlinkTypeKey, BridgeViewHyperlinkTypeKey, 
                    BridgeViewIdKey, BigTwoGameResultKey, 
                    ActiveKey, Constants.False, 
                    ScoreRankKey, ((IFn) MapVar.getRawRoot()).invoke((object) ((IObj) ((IObj) new FirstElementTriple ())).withMeta((IPersistentMap) (APersistentMap) RT.mapUniqueKeys(new object[] {
                    LineKey, (object) 62, ColumnKey, (object) 38, SourceSpanKey, (APersistentMap) RT.mapUniqueKeys(new object[] {
                    StartLineKey, (object) 62, StartColumnKey, (object) 38, EndLineKey, (object) 62, EndColumnKey, (object) 63}
            )}
)), view_ids)}
)}
            );
        }

        /// <summary>
        /// Forwards to invokeTyped; the multimethod receives the map boxed as an object.
        /// </summary>
        public override Object invoke (Object argument) {
            return invokeTyped (argument);
        }

        /// <summary>
        /// Only the one-argument arity is supported.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
namespace a.integrated_client.design.game.game_flow {
      /// <summary>
      /// Registers NewGameFinishTimeline under :big-two of the on-new-game-finish-done multimethod.
      /// </summary>
      public static class game_finish_expr_6 {

          /// <summary>
          /// As with the game-result registration, the var's root must already be a MultiFn when
          /// this runs. A repeated call replaces the :big-two method.
          /// </summary>
          public static void eval(){
                  ((global::clojure.lang.MultiFn) global::clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "on-new-game-finish-done").getRawRoot()).addMethod(global::clojure.lang.Keyword.intern(null, "big-two"), new NewGameFinishTimeline());
          }
      }
}
/// <summary>
/// One-argument predicate that returns the result of clojure.core = between its argument and
/// ComparisonValue. GameBigWinTimeline sets ComparisonValue to the player's own position and passes
/// the predicate to some. = compares by value, so a long 2 matches an int 2, but numbers of
/// different categories such as 2 and 2.0 do not.
/// </summary>
public class EqualsValuePredicate : AFunction {
    internal static Var EqualsVar;
    /// <summary>
    /// This must be set before the predicate is first invoked. While it is null, the predicate
    /// matches only null entries.
    /// </summary>
    internal object ComparisonValue;
    static EqualsValuePredicate () {
        EqualsVar = RT.var("clojure.core", "=");
    }
    public EqualsValuePredicate () {
    }

        public override Object invoke (Object fit) {
                                                                                // The raw result of = is returned, which is true or
                                                                                // false. some stops at the first true.
                                                                                return ((IFn) EqualsVar.getRawRoot()).invoke(fit, this.ComparisonValue);
        }

        /// <summary>
        /// Only single-argument calls are supported, which is the shape some uses.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
/// <summary>
/// Decides whether the viewing player's own win scores high enough to show a big-win timeline. It
/// returns a one-element timeline vector when it does and null otherwise. Nine keys are read from
/// the argument, and eight of them are design-namespaced. The threshold function is under the
/// unqualified key f-game-big-win-threshold.
/// </summary>
public class GameBigWinTimeline : AFunction {
    internal static Keyword BridgeViewIdKey;
    internal static Keyword BridgeViewHyperlinkTypeKey;
    internal static Keyword HyperlinkTypeKey;
    internal static Keyword ShowingGamePlayersKey;
    internal static Keyword PerformIdKey;
    internal static Keyword FSubGameScoreKey;
    internal static Keyword WinnerKey;
    internal static Keyword TimelineCloserHyperlinkTypeKey;
    internal static Keyword ShowedGameStateKey;
    internal static Keyword FPosToViewIdxKey;
    internal static Keyword FSubGameWinnersKey;
    internal static Keyword UsernameKey;
    internal static Keyword FGameBigWinThresholdKey;
    internal static Keyword InGameTypeKey;
    internal static Keyword DurationKey;
    internal static Keyword FinalKey;
    internal static Keyword TriggersKey;
    internal static Keyword TimelineIdKey;
    internal static Keyword GameBigWinTimelineIdKey;
    internal static Keyword ScoreKey;
    internal static Keyword CardsKey;
    internal static Keyword NewGameFinishPerformIdKey;
    internal static Keyword ShowingGameSelfPosKey;
    internal static Keyword HyperlinksKey;
    internal static Keyword SortIndexKey;
    internal static Keyword BigTwoGameBigWinKey;
    internal static Keyword FHandCardsKey;
    internal static Keyword OnFinishKey;
    internal static Keyword SeatKey;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var NthVar;
    internal static Var IsSeqVar;
    internal static Var SomeVar;
    static GameBigWinTimeline () {
        BridgeViewIdKey = (Keyword) Keyword.intern((string) null, "bridge-view-id");
        BridgeViewHyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink.type", "bridge-view");
        HyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink", "type");
        ShowingGamePlayersKey = (Keyword) Keyword.intern("design", "showing-game-players");
        PerformIdKey = (Keyword) Keyword.intern((string) null, "perform-id");
        FSubGameScoreKey = (Keyword) Keyword.intern("design", "f-sub-game-score");
        WinnerKey = (Keyword) Keyword.intern((string) null, "winner");
        TimelineCloserHyperlinkTypeKey = (Keyword) Keyword.intern("hyperlink.type", "timeline-closer");
        ShowedGameStateKey = (Keyword) Keyword.intern("design", "showed-game-state");
        FPosToViewIdxKey = (Keyword) Keyword.intern("design", "f-pos->view-idx");
        FSubGameWinnersKey = (Keyword) Keyword.intern("design", "f-sub-game-winners");
        UsernameKey = (Keyword) Keyword.intern((string) null, "username");
        FGameBigWinThresholdKey = (Keyword) Keyword.intern((string) null, "f-game-big-win-threshold");
        InGameTypeKey = (Keyword) Keyword.intern("design", "in-game-type");
        DurationKey = (Keyword) Keyword.intern((string) null, "duration");
        FinalKey = (Keyword) Keyword.intern((string) null, "final");
        TriggersKey = (Keyword) Keyword.intern((string) null, "triggers");
        TimelineIdKey = (Keyword) Keyword.intern((string) null, "timeline-id");
        GameBigWinTimelineIdKey = (Keyword) Keyword.intern("timeline-id", "game-big-win");
        ScoreKey = (Keyword) Keyword.intern((string) null, "score");
        CardsKey = (Keyword) Keyword.intern((string) null, "cards");
        NewGameFinishPerformIdKey = (Keyword) Keyword.intern("perform-id", "new-game-finish");
        ShowingGameSelfPosKey = (Keyword) Keyword.intern("design", "showing-game-self-pos");
        HyperlinksKey = (Keyword) Keyword.intern((string) null, "hyperlinks");
        SortIndexKey = (Keyword) Keyword.intern((string) null, "sort-index");
        BigTwoGameBigWinKey = (Keyword) Keyword.intern("bridge-view-id", "big-two-game-big-win");
        FHandCardsKey = (Keyword) Keyword.intern("design", "f-hand-cards");
        OnFinishKey = (Keyword) Keyword.intern((string) null, "on-finish");
        SeatKey = (Keyword) Keyword.intern((string) null, "seat");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        NthVar = RT.var("clojure.core", "nth");
        IsSeqVar = RT.var("clojure.core", "seq?");
        SomeVar = RT.var("clojure.core", "some");
    }
    public GameBigWinTimeline () {
    }

        /// <summary>
        /// The inputs are read first, then the winner and score are derived, and the threshold is
        /// applied last. Any of the function-valued keys that is missing makes its invoke fail once
        /// execution reaches it.
        /// </summary>
        public override Object invoke (Object argument) {
                                                                                object _ = argument;
                                                                                object isSeqArg = ((IFn) IsSeqVar.getRawRoot()).invoke(_);

                                                                                // The same seq-to-map conversion as the other
                                                                                // timelines is used, so keyword arguments and maps
                                                                                // are both accepted.
                                                                                object args = (RT.booleanCast(isSeqArg) ? PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) _)) : _);

                                                                                // Despite the local name, this holds
                                                                                // design/showing-game-players. The winner's username
                                                                                // is later taken from it by position.
                                                                                object view_ids = RT.get(args, (object) ShowingGamePlayersKey);

                                                                                object showed_game_state = RT.get(args, (object) ShowedGameStateKey);

                                                                                object showing_game_self_pos = RT.get(args, (object) ShowingGameSelfPosKey);

                                                                                object f_sub_game_winners = RT.get(args, (object) FSubGameWinnersKey);

                                                                                object f_sub_game_score = RT.get(args, (object) FSubGameScoreKey);

                                                                                object f_hand_cards = RT.get(args, (object) FHandCardsKey);

                                                                                object f_pos__GT_view_idx = RT.get(args, (object) FPosToViewIdxKey);

                                                                                object in_game_type = RT.get(args, (object) InGameTypeKey);

                                                                                object f_game_big_win_threshold = RT.get(args, (object) FGameBigWinThresholdKey);

                                                                                // winners is whatever design/f-sub-game-winners
                                                                                // returns for the state. some walks it, so a null or
                                                                                // empty result means no winner.
                                                                                object winners = ((IFn) f_sub_game_winners).invoke(showed_game_state);

                                                                                object selfPos = showing_game_self_pos;

                                                                                IFn someFn = ((IFn) SomeVar.getRawRoot());

                                                                                // A new predicate is built per call because it
                                                                                // stores this call's own position.
                                                                                EqualsValuePredicate isSelf = new EqualsValuePredicate ();

                                                                                isSelf.ComparisonValue = selfPos;
                                                                                // some returns the first truthy predicate result,
                                                                                // here true, or null when no winner equals selfPos.
                                                                                object selfIsWinner = someFn.invoke((object) isSelf, winners);

                                                                                // winner is selfPos only when the player is among
                                                                                // the winners. A position of 0 still counts as
                                                                                // present, since only null and false are false in
                                                                                // Clojure truthiness.
                                                                                object winner = (RT.booleanCast(selfIsWinner) ? selfPos : null);

                                                                                // The score is taken for selfPos even when the
                                                                                // player did not win. f-sub-game-score is applied to
                                                                                // the state, and :final is looked up by invoking the
                                                                                // keyword as a function. nth is used without a
                                                                                // default, so a position outside the final scores
                                                                                // throws. Example: final [12 30 5 0] with selfPos 1
                                                                                // gives score 30.
                                                                                object score = ((IFn) NthVar.getRawRoot()).invoke((object) ((IFn) FinalKey).invoke((object) ((IFn) f_sub_game_score).invoke(showed_game_state)), selfPos);

                                                                                object isBigWin = winner;

                                                                                if (RT.booleanCast(isBigWin))
                                                                                {
                                                                                        // The threshold is computed from in-game-type only
                                                                                        // when there is a winner, so
                                                                                        // f-game-big-win-threshold is never called for a
                                                                                        // non-winner. Example: score 30 against threshold 25
                                                                                        // gives true, and against threshold 40 gives false;
                                                                                        // an equal score also passes because the comparison
                                                                                        // is greater-or-equal.
                                                                                        isBigWin = (Numbers.gte(score, (object) ((IFn) f_game_big_win_threshold).invoke(in_game_type)) ? (object) Constants.True : (object) Constants.False);
                                                                                }
                                                                                object showBigWin = isBigWin;

                                                                                // False is turned into null here, so the result
                                                                                // below is either the vector or null and never
                                                                                // false.
                                                                                if (!(RT.booleanCast(showBigWin)))
                                                                                {
                                                                                        showBigWin = null;
                                                                                }

                                                                                // The big-win timeline uses sort-index 1500 and
                                                                                // duration 4000, against the game-result timeline's
                                                                                // 1000 and 3000. Its single hyperlink carries the
                                                                                // winner: username is the winner-th element of
                                                                                // showing-game-players, taken with nth and no
                                                                                // default. seat comes from f-pos->view-idx, and
                                                                                // cards from f-hand-cards given the state and
                                                                                // position. on-finish holds a timeline-closer
                                                                                // hyperlink naming this same timeline id.
                                                                                return (APersistentVector) (RT.booleanCast(showBigWin) ? RT.vector(new object[] {
                                               (APersistentMap) RT.mapUniqueKeys(new object[] {
                                            TimelineIdKey, GameBigWinTimelineIdKey, 
                                            PerformIdKey, NewGameFinishPerformIdKey, 
                                            SortIndexKey, 1500L, 
                                            DurationKey, 4000L, 
                                            TriggersKey, (APersistentVector) RT.vector(new object[] {
                                                        (APersistentMap) RT.mapUniqueKeys(new object[] {
                                               HyperlinksKey, (APersistentVector) RT.vector(new object[] {
                                                           (APersistentMap) RT.mapUniqueKeys(new object[] {
                                                  HyperlinkTypeKey, BridgeViewHyperlinkTypeKey, 
                                                  BridgeViewIdKey, BigTwoGameBigWinKey, 
                                                  WinnerKey, (APersistentMap) RT.mapUniqueKeys(new object[] {
                                                  UsernameKey, ((IFn) NthVar.getRawRoot()).invoke(view_ids, winner), 
                                                  SeatKey, ((IFn) f_pos__GT_view_idx).invoke(winner), 
                                                  CardsKey, ((IFn) f_hand_cards).invoke(showed_game_state, winner), 
                                                  ScoreKey, score}
            ), 
                                                  OnFinishKey, (APersistentMap) RT.mapUniqueKeys(new object[] {
                                                  HyperlinkTypeKey, TimelineCloserHyperlinkTypeKey, 
                                                  TimelineIdKey, GameBigWinTimelineIdKey}
            )}
            )}
            )}
            )}
            )}
            )}
            ) : null);
        }

        /// <summary>
        /// Only the one-argument arity is supported.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
namespace a.integrated_client.design.game.game_flow {
      /// <summary>
      /// Installs GameBigWinTimeline as the value of game-big-win-timelines rather than as a
      /// multimethod case.
      /// </summary>
      public static class game_finish_expr_7 {

          public static void eval(){
                  // RT.var creates the var if needed, so this does not depend on the var being
                  // defined beforehand.
                  global::clojure.lang.Var dest = (global::clojure.lang.Var) global::clojure.lang.RT.var("nornerio.integrated-client.design.game.game-flow.game-finish", "game-big-win-timelines");

                  // bindRoot replaces the var's whole root value, so any earlier function bound
                  // there is dropped.
                  dest.bindRoot((object) new GameBigWinTimeline());
                  // setMeta replaces the var's metadata map. Its arglists entry records the
                  // accepted keys: the design-namespaced ones under design/keys, and the
                  // unqualified f-game-big-win-threshold under keys. These match the lookups in
                  // GameBigWinTimeline.invoke.
                  dest.setMeta((IPersistentMap) (global::clojure.lang.APersistentMap) global::clojure.lang.RT.mapUniqueKeys(new object[] {
  global::clojure.lang.Keyword.intern(null, "arglists"), global::clojure.lang.PersistentList.create((global::System.Collections.IList) ((object) new object[] {
      (global::clojure.lang.APersistentVector) global::clojure.lang.RT.vector(new object[] {
          (global::clojure.lang.APersistentMap) global::clojure.lang.RT.mapUniqueKeys(new object[] {
  global::clojure.lang.Keyword.intern("design", "keys"), (global::clojure.lang.APersistentVector) global::clojure.lang.RT.vector(new object[] {
      global::clojure.lang.Symbol.intern(null, "showing-game-players"), global::clojure.lang.Symbol.intern(null, "showed-game-state"), global::clojure.lang.Symbol.intern(null, "showing-game-self-pos"), global::clojure.lang.Symbol.intern(null, "f-sub-game-winners"), global::clojure.lang.Symbol.intern(null, "f-sub-game-score"), global::clojure.lang.Symbol.intern(null, "f-hand-cards"), global::clojure.lang.Symbol.intern(null, "f-pos->view-idx"), global::clojure.lang.Symbol.intern(null, "in-game-type")}), global::clojure.lang.Keyword.intern(null, "keys"), (global::clojure.lang.APersistentVector) global::clojure.lang.RT.vector(new object[] {
      global::clojure.lang.Symbol.intern(null, "f-game-big-win-threshold")})})})})), global::clojure.lang.Keyword.intern(null, "source-span"), (global::clojure.lang.APersistentMap) global::clojure.lang.RT.mapUniqueKeys(new object[] {
  global::clojure.lang.Keyword.intern(null, "start-line"), (object) 64, global::clojure.lang.Keyword.intern(null, "start-column"), (object) 2, global::clojure.lang.Keyword.intern(null, "end-line"), (object) 93, global::clojure.lang.Keyword.intern(null, "end-column"), (object) 106}), global::clojure.lang.Keyword.intern(null, "column"), (object) 2, global::clojure.lang.Keyword.intern(null, "line"), (object) 64, global::clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/integrated-client-master/src/nornerio/integrated_client/design/game/game_flow/game_finish.clj"}));
          }
      }
}
/// <summary>
/// Maps a two-element entry [sort-index score] to [sort-index (nth Transform score)], so the second
/// element is used as an index into Transform. Example: with Transform [:a :b :c], the entry [4 2]
/// gives [4 :c]. The first two nth calls have null defaults, so a short entry yields nulls. The
/// last nth has no default, so an index outside Transform throws.
/// </summary>
public class KeyValuePairMapper : AFunction {
    internal static Var NthVar;
    /// <summary>
    /// This must be set to an indexed collection before the mapper is first invoked. Every call
    /// reads the same Transform.
    /// </summary>
    internal object Transform;
    static KeyValuePairMapper () {
        NthVar = RT.var("clojure.core", "nth");
    }
    public KeyValuePairMapper () {
    }

        public APersistentVector invokeTyped(object entry) {
                                                                                object _ = entry;
                                                                                // Both positions are read with a null default, so
                                                                                // [5] gives sort_index 5 and a null score.
                                                                                object sort_index = ((IFn) NthVar.getRawRoot()).invoke(_, (object) 0L, (object) null);

                                                                                object score = ((IFn) NthVar.getRawRoot()).invoke(_, (object) 1L, (object) null);

                                                                                return (APersistentVector) RT.vector(new object[] {
                       sort_index, ((IFn) NthVar.getRawRoot()).invoke(this.Transform, score)}
            );
        }

        /// <summary>
        /// Forwards to invokeTyped; map calls this once per entry.
        /// </summary>
        public override Object invoke (Object entry) {
            return invokeTyped (entry);
        }

        /// <summary>
        /// Only the one-argument arity is supported.
        /// </summary>
        public override bool HasArity (int args) {
            if (args != 1) {
                return false;
            }
            return true;
        }
}
