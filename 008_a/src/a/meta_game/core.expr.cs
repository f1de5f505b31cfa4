/*
 * Builds the runtime side of a MetaGame record and the functions around it. It provides
 * keyword-lookup thunks for three of its fields, a positional factory and a map factory, and eval
 * methods that bind these to vars in norsavel.meta-game.core and attach metadata. Two setup-game
 * multimethod methods are registered: one for :meta, which builds a sub-game from :sub-properties
 * and wraps it, and one for :default, which requires the namespace named by :game-ns and
 * dispatches again. UpdateSummaryRounds builds a per-call AppendRound closure that pushes a
 * sub-game's final summary entry into the summary's round records. RoundSummary turns a point into
 * a win-order and round-role map, and SelectRoundKeys picks those two keys out of a round map.
 * Vars are read through getRawRoot at call time, so rebinding a var changes behaviour without
 * rebuilding these objects.
 */
using System;
using clojure.lang;
using norsavel.meta_game.core;
using Magic;

/// <summary>
/// Keyword-lookup thunk for the properties field. It answers only for targets whose class, as
/// returned by the function held in MetaGame.ClassVar, is the very object stored in gclass.
/// </summary>
public sealed class PropertiesThunk : IObj, ILookupThunk
  { private readonly object gclass;
    /// <summary>
    /// Stays null when the one-argument constructor is used, so meta() then returns null.
    /// </summary>
    private readonly IPersistentMap metadata;

    public PropertiesThunk( object type ) {
      gclass = type;
    }

    /// <summary>
    /// Chains to the one-argument constructor so gclass is set before the metadata is stored.
    /// </summary>
    public PropertiesThunk( IPersistentMap newMeta, object type ) : this ( type ) {
      metadata = newMeta;
    }

    /// <summary>
    /// Util.identical compares references. A target of any other class gets the thunk itself back,
    /// which the lookup machinery treats as a miss, so the cast to MetaGame only runs on a matching
    /// target.
    /// </summary>
    public object get( object target ) => Util.identical (((IFn) MetaGame.ClassVar.getRawRoot(  )).invoke(target), gclass) ? ((MetaGame) target).properties : ( object ) this;

    /// <summary>
    /// Returns a new thunk for the same class and leaves this one unchanged, keeping both fields
    /// readonly.
    /// </summary>
    public IObj withMeta( IPersistentMap newMeta ) => new PropertiesThunk(newMeta, gclass);

    public IPersistentMap meta(  ) => metadata;
}


/// <summary>
/// Same lookup scheme as PropertiesThunk, but a matching target yields its SubGame field.
/// </summary>
public sealed class SubGameThunk : IObj, ILookupThunk
  { private readonly object gclass;
    private readonly IPersistentMap metadata;

    public SubGameThunk( object type ) {
      gclass = type;
    }

    public SubGameThunk( IPersistentMap newMeta, object type ) : this ( type ) {
      metadata = newMeta;
    }

    public object get( object target ) => Util.identical (((IFn) MetaGame.ClassVar.getRawRoot(  )).invoke(target), gclass) ? ((MetaGame) target).SubGame : ( object ) this;

    public IObj withMeta( IPersistentMap newMeta ) => new SubGameThunk(newMeta, gclass);

    public IPersistentMap meta(  ) => metadata;
}


/// <summary>
/// Same lookup scheme as PropertiesThunk, but a matching target yields its history field.
/// </summary>
public sealed class HistoryThunk : IObj, ILookupThunk
  { private readonly object gclass;
    private readonly IPersistentMap metadata;

    public HistoryThunk( object type ) {
      gclass = type;
    }

    public HistoryThunk( IPersistentMap newMeta, object type ) : this ( type ) {
      metadata = newMeta;
    }

    public object get( object target ) => Util.identical (((IFn) MetaGame.ClassVar.getRawRoot(  )).invoke(target), gclass) ? ((MetaGame) target).history : ( object ) this;

    public IObj withMeta( IPersistentMap newMeta ) => new HistoryThunk(newMeta, gclass);

    public IPersistentMap meta(  ) => metadata;
}


/// <summary>
/// Positional constructor bound to -&gt;MetaGame. invokeTyped returns the typed MetaGame for
/// callers that can use it, while invoke hands it back as object for ordinary function calls.
/// </summary>
public class MetaGameFactory : AFunction, Function<MetaGame, object, object, object>
  {
    public MetaGameFactory(  ) : base(  ) {}

    public MetaGame invokeTyped( object subGame, object properties, object history ) => new MetaGame(subGame, properties, history);

    public override object invoke( object subGame, object properties, object history ) => invokeTyped(subGame, properties, history);

    /// <summary>
    /// Only three arguments are accepted, matching subGame, properties and history in that order.
    /// </summary>
    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 3: return true;
          default: return false;
      }
    }
}


/// <summary>
/// Factory bound to map-&gt;MetaGame, building a MetaGame from one map-like argument.
/// </summary>
public class MapFactory : AFunction, Function<MetaGame, object>
  { internal static Var IntoVar;
    internal static Var InstanceVar;

    static MapFactory() {
      IntoVar = RT.var("clojure.core", "into");
      InstanceVar = RT.var("clojure.core", "instance?");
    }

    public MapFactory(  ) : base(  ) {}

    /// <summary>
    /// A map-equivalent collection goes straight to MetaGame.create. Anything else, such as a
    /// vector of pairs like [[:history nil]], is first poured into an empty array map with into and
    /// then cast to IPersistentMap.
    /// </summary>
    public MetaGame invokeTyped( object map ) => MetaGame.create(((IPersistentMap) (map is MapEquivalence ? map : ((IFn) IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, map))));

    public override object invoke( object map ) => invokeTyped(map);

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}


namespace a.meta_game
  { public static class core_expr_11
      { public static void eval() { RT.var("norsavel.meta-game.core", "->MetaGame").setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "declared"), Constants.True, Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc")))); RT.var("norsavel.meta-game.core", "map->MetaGame").setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "declared"), Constants.True, Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc")))); {
                // Importing the MetaGame type into the current namespace makes its short name
                // resolvable there before the factory vars are bound.
                object type = typeof(MetaGame);

                Compiler.CurrentNamespace.importClass(( Type ) type);
              } {
                Var fnVar = RT.var("norsavel.meta-game.core", "->MetaGame");

                // MetaGameFn and SetupMetaGame look this var up by name and fetch this root on
                // every call.
                fnVar.bindRoot(new MetaGameFactory());

                // Var.setMeta replaces the whole metadata map, so the earlier :declared entry
                // gives way to arglists, doc and file.
                fnVar.setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "arglists"), PersistentList.create((System.Collections.IList )    new object[]{ ( APersistentVector ) RT.vector(Symbol.intern((string) null, "sub-game"), Symbol.intern((string) null, "properties"), Symbol.intern((string) null, "history")) }), Keyword.intern((string) null, "doc"), "Positional factory function for class norsavel.meta_game.core.MetaGame.", Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"))));
              } {
                Var fnVar = RT.var("norsavel.meta-game.core", "map->MetaGame");

                // The map factory gets its own var, bound the same way as the positional one.
                fnVar.bindRoot(new MapFactory());

                fnVar.setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "arglists"), PersistentList.create((System.Collections.IList )    new object[]{ ( APersistentVector ) RT.vector(Symbol.intern((string) null, "m__23527__auto__")) }), Keyword.intern((string) null, "doc"), "Factory function for class norsavel.meta_game.core.MetaGame, taking a map of keywords to field values.", Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc"))));
              } return; }}}


/// <summary>
/// Function bound to meta-game. It forwards its three arguments to whatever -&gt;MetaGame currently
/// holds, reading the root per call instead of keeping the factory object.
/// </summary>
public class MetaGameFn : AFunction
  { internal static Var RecordCtorVar;

    /// <summary>
    /// Caches the Var, not its value, so a later rebinding of -&gt;MetaGame is still picked up.
    /// </summary>
    static MetaGameFn() { RecordCtorVar = RT.var("norsavel.meta-game.core", "->MetaGame"); }

    public MetaGameFn(  ) : base(  ) {}

    public override object invoke( object subGame, object properties, object history ) {
        return ((IFn) RecordCtorVar.getRawRoot(  )).invoke(subGame, properties, history);
    }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 3: return true;
          default: return false;
      }
    }
}


namespace a.meta_game
  { public static class core_expr_12
      { public static void eval() { Var fnVar = RT.var("norsavel.meta-game.core", "meta-game");

        // Binding the root makes meta-game callable; the metadata below adds its arglists and doc.
        fnVar.bindRoot(new MetaGameFn());

        fnVar.setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "arglists"), PersistentList.create((System.Collections.IList )    new object[]{ ( APersistentVector ) RT.vector(Symbol.intern((string) null, "sub-game"), Symbol.intern((string) null, "properties"), Symbol.intern((string) null, "history")) }), Keyword.intern((string) null, "doc"), "MetaGame constructor.", Keyword.intern((string) null, "source-span"), ( APersistentMap ) RT.mapUniqueKeys(Keyword.intern((string) null, "start-line"), 236, Keyword.intern((string) null, "start-column"), 2, Keyword.intern((string) null, "end-line"), 239, Keyword.intern((string) null, "end-column"), 44), Keyword.intern((string) null, "column"), 2, Keyword.intern((string) null, "line"), 236, Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc")))); return; }}}


/// <summary>
/// setup-game method registered for the :meta dispatch value. It builds the inner game first and
/// then the wrapping MetaGame.
/// </summary>
public class SetupMetaGame : AFunction
  { internal static Keyword SubPropertiesKey;
    internal static Var RecordCtorVar;
    internal static Var SeqVar;
    internal static Var SeqPredVar;
    internal static Var SetupGameVar;

    static SetupMetaGame() {
      SubPropertiesKey = Keyword.intern((string) null, "sub-properties");
      RecordCtorVar = RT.var("norsavel.meta-game.core", "->MetaGame");
      SeqVar = RT.var("clojure.core", "seq");
      SeqPredVar = RT.var("clojure.core", "seq?");
      SetupGameVar = RT.var("norsavel.game-protocols.game", "setup-game");
    }

    public SetupMetaGame(  ) : base(  ) {}

    public override object invoke( object args ) {
        object arg = args;
        object isSeq = ((IFn) SeqPredVar.getRawRoot(  )).invoke(arg);

        // Keyword arguments passed as a seq, like (:sub-properties {:k 1} :name "x"), become a
        // hash map of alternating keys and values. A map or any other non-seq value passes through
        // unchanged.
        object options = ( isSeq is bool ? ( bool ) isSeq : isSeq != null ) ? PersistentHashMap.create(( ISeq ) ((IFn) SeqVar.getRawRoot(  )).invoke(( ISeq ) arg)) : arg;

        // The whole option map, :sub-properties included, is kept as the meta game's properties.
        object properties = options;
        object subProperties = RT.get(options, (( object ) SubPropertiesKey));
        // Going through the setup-game var means the sub-game is built by whichever method the
        // multimethod selects for the sub-properties.
        object subGame = ((IFn) SetupGameVar.getRawRoot(  )).invoke(subProperties);

        // History starts as nil, and the arguments go positionally as sub-game, properties,
        // history.
        return ((IFn) RecordCtorVar.getRawRoot(  )).invoke(subGame, properties, null);
    }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}


namespace a.meta_game
  { public static class core_expr_13
      { public static void eval() { ((MultiFn) RT.var("norsavel.game-protocols.game", "setup-game").getRawRoot(  )).addMethod(Keyword.intern((string) null, "meta"), new SetupMetaGame()); return; }}}


/// <summary>
/// Fallback setup-game method for the :default dispatch value. It loads a namespace and then
/// dispatches again.
/// </summary>
public class SetupDefaultGame : AFunction
  { internal static Keyword GameNsKey;
    internal static Var RequireVar;
    internal static Var SeqVar;
    internal static Var SeqPredVar;
    internal static Var SetupGameVar;

    static SetupDefaultGame() {
      GameNsKey = Keyword.intern((string) null, "game-ns");
      RequireVar = RT.var("clojure.core", "require");
      SeqVar = RT.var("clojure.core", "seq");
      SeqPredVar = RT.var("clojure.core", "seq?");
      SetupGameVar = RT.var("norsavel.game-protocols.game", "setup-game");
    }

    public SetupDefaultGame(  ) : base(  ) {}

    public override object invoke( object args ) {
        object arg = args;
        object isSeq = ((IFn) SeqPredVar.getRawRoot(  )).invoke(arg);

        // Same seq-to-map conversion as in SetupMetaGame, so keyword arguments and maps are both
        // accepted.
        object options = ( isSeq is bool ? ( bool ) isSeq : isSeq != null ) ? PersistentHashMap.create(( ISeq ) ((IFn) SeqVar.getRawRoot(  )).invoke(( ISeq ) arg)) : arg;

        object properties = options;
        // The value is wrapped in a one-element vector and passed to require, as in (require
        // [ns]). A namespace that is already loaded is not loaded again.
        object gameNs = RT.get(options, (( object ) GameNsKey));

        ((IFn) RequireVar.getRawRoot(  )).invoke(( APersistentVector ) RT.vector(gameNs));

        // setup-game is dispatched again with the unchanged properties, so any method added to the
        // multimethod while that namespace loaded is visible to this second dispatch.
        return ((IFn) SetupGameVar.getRawRoot(  )).invoke(properties);
    }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}


namespace a.meta_game
  { public static class core_expr_14
      { public static void eval() { ((MultiFn) RT.var("norsavel.game-protocols.game", "setup-game").getRawRoot(  )).addMethod(Keyword.intern((string) null, "default"), new SetupDefaultGame()); return; }}}


/// <summary>
/// Update function that update-in applies to the summary's [:rounds :records] value. Its history
/// and roundEntry fields are set per call by UpdateSummaryRounds.
/// </summary>
public class AppendRound : AFunction
  { internal static Keyword RecordsKey;
    internal static Keyword ScoreKey;
    internal static Keyword RoundsKey;
    internal static Var ConjVar;
    internal static Var DropLastVar;
    internal static Var EqualsVar;
    internal static Var CountVar;
    internal static Var VecVar;
    /// <summary>
    /// The meta game's :history value, used only to count the records held under [:score :rounds
    /// :records].
    /// </summary>
    internal object history;
    /// <summary>
    /// The :final entry of the new sub-game's summary, the element this function appends.
    /// </summary>
    internal object roundEntry;

    static AppendRound() {
      ConjVar = RT.var("clojure.core", "conj");
      DropLastVar = RT.var("clojure.core", "drop-last");
      EqualsVar = RT.var("clojure.core", "=");
      CountVar = RT.var("clojure.core", "count");
      VecVar = RT.var("clojure.core", "vec");
      RecordsKey = Keyword.intern((string) null, "records");
      ScoreKey = Keyword.intern((string) null, "score");
      RoundsKey = Keyword.intern((string) null, "rounds");
    }

    public AppendRound(  ) : base(  ) {}

    public override object invoke( object records ) {
        // Keywords act as lookup functions here. A missing step on the path yields nil, and
        // RT.count of nil is 0.
        bool sameCount = RT.count(records) == RT.count(((IFn) RecordsKey).invoke(((IFn) RoundsKey).invoke(((IFn) ScoreKey).invoke(history))));

        object result;

        // When the counts differ, the last record is replaced rather than kept. With 3 scored
        // records and 4 current ones, drop-last leaves 3 and conj makes 4 again; with 3 and 3,
        // conj gives 4. vec comes first because drop-last yields a seq, and conj on a seq adds at
        // the front, while on a vector it adds at the end.
        if (!sameCount) result = ((IFn) ConjVar.getRawRoot(  )).invoke(((IFn) VecVar.getRawRoot(  )).invoke(((IFn) DropLastVar.getRawRoot(  )).invoke(records)), roundEntry); else result = ((IFn) ConjVar.getRawRoot(  )).invoke(((IFn) VecVar.getRawRoot(  )).invoke(records), roundEntry);

        return result;
    }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}


/// <summary>
/// Function bound to update-summary-rounds. It takes the meta game and the sub-game after a change
/// and returns an updated summary.
/// </summary>
public class UpdateSummaryRounds : AFunction
  { internal static Keyword HistoryKey;
    internal static Keyword FinalKey;
    internal static Keyword RecordsKey;
    internal static Keyword SummaryKey;
    internal static Keyword ScoreKey;
    internal static Keyword RoundsKey;
    internal static Var ConjVar;
    internal static Var DropLastVar;
    internal static Var SeqVar;
    internal static Var EqualsVar;
    internal static Var CountVar;
    internal static Var SeqPredVar;
    internal static Var VecVar;
    internal static Var UpdateInVar;
    internal static Var SummaryVar;

    static UpdateSummaryRounds() {
      ConjVar = RT.var("clojure.core", "conj");
      DropLastVar = RT.var("clojure.core", "drop-last");
      SeqVar = RT.var("clojure.core", "seq");
      EqualsVar = RT.var("clojure.core", "=");
      CountVar = RT.var("clojure.core", "count");
      SeqPredVar = RT.var("clojure.core", "seq?");
      VecVar = RT.var("clojure.core", "vec");
      UpdateInVar = RT.var("clojure.core", "update-in");
      SummaryVar = RT.var("norsavel.game-protocols.game", "-summary");
      HistoryKey = Keyword.intern((string) null, "history");
      FinalKey = Keyword.intern((string) null, "final");
      RecordsKey = Keyword.intern((string) null, "records");
      SummaryKey = Keyword.intern((string) null, "summary");
      ScoreKey = Keyword.intern((string) null, "score");
      RoundsKey = Keyword.intern((string) null, "rounds");
    }

    public UpdateSummaryRounds(  ) : base(  ) {}

    public override object invoke( object metaGame, object newSubGame ) {
      object arg = metaGame;
      object isSeq = ((IFn) SeqPredVar.getRawRoot(  )).invoke(arg);

      // Mirrors map destructuring: a seq argument is turned into a hash map before :history is
      // read, and any other value is used as it is.
      object game = ( isSeq is bool ? ( bool ) isSeq : isSeq != null ) ? PersistentHashMap.create(( ISeq ) ((IFn) SeqVar.getRawRoot(  )).invoke(( ISeq ) arg)) : arg;

      object history = RT.get(game, (( object ) HistoryKey));
      object historyArg = history;
      object historyIsSeq = ((IFn) SeqPredVar.getRawRoot(  )).invoke(historyArg);

      // The history value goes through the same seq-to-map step before its :summary is read.
      object historyMap = ( historyIsSeq is bool ? ( bool ) historyIsSeq : historyIsSeq != null ) ? PersistentHashMap.create(( ISeq ) ((IFn) SeqVar.getRawRoot(  )).invoke(( ISeq ) historyArg)) : historyArg;

      object summary = RT.get(historyMap, (( object ) SummaryKey));
      // -summary is called on the new sub-game, and only its :final entry is kept.
      object finalEntry = ((IFn) FinalKey).invoke(((IFn) SummaryVar.getRawRoot(  )).invoke(newSubGame));

      // The result is only the updated summary map, not a new meta game, so the caller must store
      // it. A fresh AppendRound per call keeps each call's captured history and entry separate.
      return ((IFn) UpdateInVar.getRawRoot(  )).invoke(summary, ( APersistentVector ) RT.vector(RoundsKey, RecordsKey), new AppendRound() { history = history, roundEntry = finalEntry });
    }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 2: return true;
          default: return false;
      }
    }
}


namespace a.meta_game
  { public static class core_expr_15
      { public static void eval() { Var fnVar = RT.var("norsavel.meta-game.core", "update-summary-rounds");

        fnVar.bindRoot(new UpdateSummaryRounds());

        fnVar.setMeta(((IPersistentMap) ((APersistentMap) RT.mapUniqueKeys(Keyword.intern((string) null, "arglists"), PersistentList.create((System.Collections.IList )    new object[]{ ( APersistentVector ) RT.vector(( APersistentMap ) RT.mapUniqueKeys(Keyword.intern((string) null, "keys"), ( APersistentVector ) RT.vector(Symbol.intern((string) null, "history")), Keyword.intern((string) null, "as"), Symbol.intern((string) null, "_meta-game")), Symbol.intern((string) null, "new-sub-game")) }), Keyword.intern((string) null, "doc"), "update rounds data of summary,not update final data.\n  final summary need score but score need rounds of summary, so here only update rounds of summary", Keyword.intern((string) null, "source-span"), ( APersistentMap ) RT.mapUniqueKeys(Keyword.intern((string) null, "start-line"), 257, Keyword.intern((string) null, "start-column"), 2, Keyword.intern((string) null, "end-line"), 266, Keyword.intern((string) null, "end-column"), 67), Keyword.intern((string) null, "column"), 2, Keyword.intern((string) null, "line"), 257, Keyword.intern((string) null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc")))); return; }}}


/// <summary>
/// Keeps only :win-order and :round-role from a round map. Keys absent from the round are left out
/// rather than set to nil, and a nil round gives an empty map.
/// </summary>
public class SelectRoundKeys : AFunction
  { internal static Keyword WinOrderKey;
    internal static Keyword RoundRoleKey;
    internal static Var SelectKeysVar;

    static SelectRoundKeys() {
      WinOrderKey = Keyword.intern((string) null, "win-order");
      RoundRoleKey = Keyword.intern((string) null, "round-role");
      SelectKeysVar = RT.var("clojure.core", "select-keys");
    }

    public SelectRoundKeys(  ) : base(  ) {}

    public override object invoke( object round ) { return ((IFn) SelectKeysVar.getRawRoot(  )).invoke(round, ( APersistentVector ) RT.vector(WinOrderKey, RoundRoleKey)); }

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}


/// <summary>
/// Comparator with its two arguments swapped, giving descending order. Comparing 1 with 2 calls
/// Util.compare(2, 1), which is positive, so 2 sorts before 1.
/// </summary>
public class ReverseComparer : AFunction, Function<int, object, object>
  {
    public ReverseComparer(  ) : base(  ) {}

    public int invokeTyped( object left, object right ) => Util.compare(right, left);

    public override object invoke( object left, object right ) => invokeTyped(left, right);

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 2: return true;
          default: return false;
      }
    }
}


/// <summary>
/// Turns one point into a map of its position in winOrder and a role taken from its sign.
/// </summary>
public class RoundSummary : AFunction
  { internal static Keyword TieKey;
    internal static Keyword ElseKey;
    internal static Keyword WinnerKey;
    internal static Keyword LoserKey;
    internal static Keyword WinOrderKey;
    internal static Keyword RoundRoleKey;
    internal static Var IsNegVar;
    /// <summary>
    /// The sequence searched by IndexOf. It is set by whoever builds the instance, since the
    /// constructor leaves it null.
    /// </summary>
    internal object winOrder;

    /// <summary>
    /// A thread-static field is not initialised by the static constructor on other threads, hence
    /// the lazy creation on first use in each thread.
    /// </summary>
    [ThreadStatic]
    internal static CallsiteInstanceMethod01 IndexOfCallsite;

    static RoundSummary() {
      TieKey = Keyword.intern((string) null, "tie");
      ElseKey = Keyword.intern((string) null, "else");
      WinnerKey = Keyword.intern((string) null, "winner");
      LoserKey = Keyword.intern((string) null, "loser");
      WinOrderKey = Keyword.intern((string) null, "win-order");
      RoundRoleKey = Keyword.intern((string) null, "round-role");
      IsNegVar = RT.var("clojure.core", "neg?");
    }

    public RoundSummary(  ) : base(  ) {}

    public APersistentMap invokeTyped( object point ) {
        // IndexOf is resolved on winOrder's runtime type; for a .NET IList, a point that is not
        // present gives -1. Example: with winOrder [5 3 0 -2], point 3 gives order 1.
        object order = (IndexOfCallsite ?? (IndexOfCallsite = new CallsiteInstanceMethod01("IndexOf"))).Invoke(winOrder, point);

        Keyword role;

        // Positive points are :winner, negative ones :loser, and zero, being neither, :tie. With
        // the example order, -2 gives :loser at order 3, and 0 gives :tie at order 2.
        if (!Numbers.isPos(point)) {
            object isNeg = ((IFn) IsNegVar.getRawRoot(  )).invoke(point);

            role = ( isNeg is bool ? ( bool ) isNeg : isNeg != null ) ? LoserKey : TieKey;
        } else role = WinnerKey;

        // Returns a two-entry map keyed by :win-order and :round-role, the same keys
        // SelectRoundKeys picks out.
        return ( APersistentMap ) RT.mapUniqueKeys(WinOrderKey, order, RoundRoleKey, role);
    }

    public override object invoke( object point ) => invokeTyped(point);

    public override bool HasArity( int arity ) {
      switch ( arity ) {
          case 1: return true;
          default: return false;
      }
    }
}
