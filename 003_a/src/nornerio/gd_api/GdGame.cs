/*
 * Defines GdGame, a Clojure record that holds the engine state and the setup properties and
 * implements the shared Game protocol. Protocol calls forward to functions in nornerio.gd. Where
 * moves cross the boundary, combi-type values are converted, keyword to map on the way out and map
 * to keyword on the way in. Methods that change state, such as _advance and the hiding methods,
 * return a new record rebuilt through ->GdGame. The rest of the class supplies record behaviour:
 * lookups by :state and :properties, extra keys held in __extmap, assoc that returns new
 * instances, hashes cached after the first use, and read-only IDictionary access. Two lookup
 * thunks give fast keyword access to the two fields.
 */
using Magic;

namespace nornerio.gd_api
{
  public partial class GdGame: clojure.@lang.Associative, clojure.@lang.IObj, clojure.@lang.IPersistentMap, clojure.@lang.ILookup, clojure.@lang.IPersistentCollection, System.Collections.IDictionary, clojure.core.protocols.Datafiable, norsavel.game_protocols.game.Game, clojure.@lang.IRecord, clojure.@lang.IHashEq, clojure.@lang.IKeywordLookup, clojure.@lang.Counted
  {
    /// <summary>
    /// Record wrapping the engine state with the game's setup properties. It implements the shared
    /// Game protocol by delegating to nornerio.gd and converting the form of :combi-type on the way
    /// in and out.
    /// </summary>
    public readonly object state;
    /// <summary>
    /// Setup options as passed to setup-game, including :rules; returned unchanged by _properties.
    /// </summary>
    public readonly object properties;
    public readonly object __meta;
    /// <summary>
    /// Keys assoc'ed beyond the two fields; null when there are none, which RT.count and RT.get
    /// treat as empty.
    /// </summary>
    public readonly object __extmap;

    /// <summary>
    /// Cached results of GetHashCode and hasheq. Zero means not yet computed, so a hash that really
    /// is zero is recomputed on every call.
    /// </summary>
    public int __hash;

    public int __hasheq;
    /// <summary>
    /// Keywords and vars are resolved once per class; the vars are dereferenced through getRawRoot
    /// on each call, except -&gt;GdGame, which uses deref.
    /// </summary>
    private static readonly clojure.@lang.Keyword PropertiesKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("properties")));
    private static readonly clojure.@lang.Keyword WinnerKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("winner")));
    private static readonly clojure.@lang.Keyword MovesKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("moves")));
    private static readonly clojure.@lang.Keyword MoveKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("move")));
    private static readonly clojure.@lang.Keyword StateKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("state")));
    private static readonly clojure.@lang.Keyword FinalKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("final")));
    private static readonly clojure.@lang.Keyword RecordsKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("records")));
    private static readonly clojure.@lang.Keyword RoundsKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("rounds")));
    private static readonly clojure.@lang.Var HideMoveShouldNotKnowVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-hide-move-should-not-know")));
    private static readonly clojure.@lang.Var ScoreVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-score")));
    private static readonly clojure.@lang.Var NotEmptyVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("not-empty")));
    private static readonly clojure.@lang.Var EndPredicateVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-end?")));
    private static readonly clojure.@lang.Var ConcatVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("concat")));
    private static readonly clojure.@lang.Var IntoVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("into")));
    internal static readonly clojure.@lang.Var ClassVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("class")));
    private static readonly clojure.@lang.Var ContainsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("contains?")));
    private static readonly clojure.@lang.Var SummaryVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-summary")));
    private static readonly clojure.@lang.Var AssocVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("assoc")));
    private static readonly clojure.@lang.Var IntVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("int")));
    private static readonly clojure.@lang.Var WithMetaVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("with-meta")));
    private static readonly clojure.@lang.Var RobotMoveVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-robot-move")));
    private static readonly clojure.@lang.Var OrderByStrengthVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-order-by-strength")));
    private static readonly clojure.@lang.Var NotVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("not")));
    private static readonly clojure.@lang.Var KeysVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("keys")));
    private static readonly clojure.@lang.Var PlayerCountVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-player-count")));
    private static readonly clojure.@lang.Var ValsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("vals")));
    private static readonly clojure.@lang.Var SetVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("set")));
    private static readonly clojure.@lang.Var BatchUpdateCombiTypeVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("batch-update-combi-type")));
    private static readonly clojure.@lang.Var SeqVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("seq")));
    private static readonly clojure.@lang.Var InstantiateMovesVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-instantiate-moves")));
    private static readonly clojure.@lang.Var EqualsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("=")));
    private static readonly clojure.@lang.Var UpdateVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("update")));
    private static readonly clojure.@lang.Var OnTurnMovesVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-on-turn-moves")));
    private static readonly clojure.@lang.Var GameResultVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-game-result")));
    private static readonly clojure.@lang.Var CountVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("count")));
    private static readonly clojure.@lang.Var UpdateCombiTypeVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("update-combi-type")));
    private static readonly clojure.@lang.Var CombiTypesVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-combi-types")));
    private static readonly clojure.@lang.Var CardsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-cards")));
    private static readonly clojure.@lang.Var MapCombiTypeToKeywordVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("map-combi-type->keyword")));
    private static readonly clojure.@lang.Var KeywordCombiTypeToMapVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("keyword-combi-type->map")));
    private static readonly clojure.@lang.Var IdenticalVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("identical?")));
    private static readonly clojure.@lang.Var PlusVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("+")));
    private static readonly clojure.@lang.Var StrVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("str")));
    private static readonly clojure.@lang.Var PossibleMovesVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-possible-moves")));
    private static readonly clojure.@lang.Var NextActsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-next-acts")));
    private static readonly clojure.@lang.Var AdvanceVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-advance")));
    private static readonly clojure.@lang.Var GdGameCtorVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("->GdGame")));
    private static readonly clojure.@lang.Var HideOthersHandCardsVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-hide-others-hand-cards")));
    private static readonly clojure.@lang.Var MovesFromVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("-moves-from")));
    private static readonly clojure.@lang.Var DissocVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("dissoc")));
    
    /// <summary>
    /// Call-site cache for the dynamic assoc in assocEx, created lazily; ThreadStatic gives each
    /// thread its own instance.
    /// </summary>
    [global::System.ThreadStatic]
    private static global::Magic.CallsiteInstanceMethod02 CallsiteCache;

    public GdGame(object state, object properties, object __meta, object __extmap, int __hash, int __hasheq)
    {
      this.state = state;
      this.properties = properties;
      this.__meta = __meta;
      this.__extmap = __extmap;
      this.__hash = __hash;
      this.__hasheq = __hasheq;
    }
    public GdGame(object state, object properties, object __meta, object __extmap) : this(state, properties, __meta, __extmap, 0, 0)
    {
    }

    public GdGame(object state, object properties) : this(state, properties, null, null, 0, 0)
    {
    }

    /// <summary>
    /// Builds a record from any map: :state and :properties are removed, and whatever remains
    /// becomes the extra-key map.
    /// </summary>
    public static nornerio.gd_api.GdGame create(clojure.@lang.IPersistentMap __map)
    {
      clojure.@lang.Keyword _state = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("state")));
      object state = ((clojure.@lang.ILookup) __map).valAt(_state);
      __map = __map.without(_state);
      clojure.@lang.Keyword __properties = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("properties")));
      object properties = ((clojure.@lang.ILookup) __map).valAt(__properties);
      __map = __map.without(__properties);
      // seqOrElse yields null for an empty remainder, so a map holding only :state and :properties
      // produces a record without extra keys.
      return  new nornerio.gd_api.GdGame((object) state, (object) properties, (object) null, (object) clojure.@lang.RT.seqOrElse(((object) __map)));
    }

    public object this[object k]
    {
      get { return ((clojure.@lang.ILookup) this).valAt(k); }
      // The record is immutable; writes through the indexer throw, so use assoc instead.
      set { throw new global::System.NotSupportedException(); }
    }

    clojure.@lang.IPersistentMap clojure.@lang.IPersistentMap.cons(object o)
    {
      return (clojure.@lang.IPersistentMap) ((clojure.@lang.IFn) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("imap-cons"))).invoke(this, o);
    }

    /// <summary>
    /// Asks the engine for the legal moves, then converts every move's :combi-type from keyword to
    /// map form before returning them.
    /// </summary>
    public object _possible_moves(object input_type)
    {
      return ((clojure.@lang.IFn) BatchUpdateCombiTypeVar.getRawRoot()).invoke(((clojure.@lang.IFn) PossibleMovesVar.getRawRoot()).invoke(state, input_type), KeywordCombiTypeToMapVar.getRawRoot());
    }

    public object _instantiate_moves(object input_type, object out_type)
    {
      // Input moves arrive in map form and are converted to keywords for the engine; the
      // instantiated results are converted back to maps.
      object keywordMoves = ((clojure.@lang.IFn) BatchUpdateCombiTypeVar.getRawRoot()).invoke(input_type, MapCombiTypeToKeywordVar.getRawRoot());
      return ((clojure.@lang.IFn) BatchUpdateCombiTypeVar.getRawRoot()).invoke(((clojure.@lang.IFn) InstantiateMovesVar.getRawRoot()).invoke(state, keywordMoves, out_type), KeywordCombiTypeToMapVar.getRawRoot());
    }

    public clojure.@lang.IPersistentCollection empty()
    {
      // A record with fixed fields has no empty form, so empty always throws.
      throw new global::System.InvalidOperationException(((string) ((clojure.@lang.IFn) StrVar.getRawRoot()).invoke(((object) "Can't create empty: "), ((object) "nornerio.gd_api.GdGame"))));
    }

    public object _robot_move(object input_type, object out_type)
    {
      // The engine returns a single move, so update-combi-type is used here rather than the batch
      // version.
      return ((clojure.@lang.IFn) UpdateCombiTypeVar.getRawRoot()).invoke(((clojure.@lang.IFn) RobotMoveVar.getRawRoot()).invoke(state, input_type), KeywordCombiTypeToMapVar.getRawRoot());
    }

    public clojure.@lang.IPersistentMap meta()
    {
      return (clojure.@lang.IPersistentMap) __meta;
    }

    /// <summary>
    /// Both _combi_types overloads and _order_by_strength pass their arguments to the engine
    /// without any combi-type conversion.
    /// </summary>
    public object _combi_types(object out_type)
    {
      return ((clojure.@lang.IFn) CombiTypesVar.getRawRoot()).invoke(state, out_type);
    }

    public object _properties()
    {
      return properties;
    }

    public object _order_by_strength(object combi_types)
    {
      return ((clojure.@lang.IFn) OrderByStrengthVar.getRawRoot()).invoke(state, combi_types);
    }

    public bool IsFixedSize
    {
      get { return true; }
    }

    public object _next_acts()
    {
      return ((clojure.@lang.IFn) NextActsVar.getRawRoot()).invoke(state);
    }

    public void Add(object key, object value)
    {
      throw new global::System.NotSupportedException();
    }

    public object SyncRoot
    {
      get { return this; }
    }

    public clojure.@lang.IObj withMeta(clojure.@lang.IPersistentMap __meta)
    {
      // Keeps the fields, extra keys and cached hashes; only the metadata changes.
      return (clojure.@lang.IObj) (new nornerio.gd_api.GdGame(this.state, this.properties, __meta, this.__extmap, this.__hash, this.__hasheq));
    }

    public System.Collections.ICollection Keys
    {
      // Keys and Values are built as Clojure sets, so equal values under different keys appear
      // only once in Values.
      get { return (System.Collections.ICollection) ((clojure.@lang.IFn) SetVar.getRawRoot()).invoke(((clojure.@lang.IFn) KeysVar.getRawRoot()).invoke(this)); }
    }

    public object valAt(object k, object @default)
    {
      // Bit 0 of the key's hash decides which field keyword to compare against. The comparison is
      // by reference, which works because keywords are interned. Keys that match neither field
      // fall through to __extmap with the caller's default.
      switch (clojure.@lang.Util.hasheq(k) & 1)
      {
        case 0:
          if (k == ((object) PropertiesKey))
          {
            return properties;
          }
          break;
        case 1:
          if (k == ((object) StateKey))
          {
            return state;
          }
          break;
      }
      return clojure.@lang.RT.get(this.__extmap, k, @default);
    }

    public override bool Equals(object obj)
    {
      return clojure.@lang.APersistentMap.mapEquals((clojure.@lang.IPersistentMap) this, obj);
    }

    /// <summary>
    /// Uses the record itself as a sentinel default. A key counts as present whenever valAt returns
    /// something other than this, so a key mapped to null still counts as present.
    /// </summary>
    public bool containsKey(object k)
    {
      return !(clojure.@lang.Util.identical(((object) this), ((clojure.@lang.ILookup) this).valAt(k, ((object) this))));
    }

    clojure.@lang.IPersistentCollection clojure.@lang.IPersistentCollection.cons(object o)
    {
      return (clojure.@lang.IPersistentCollection) ((clojure.@lang.IFn) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("imap-cons"))).invoke(this, o);
    }

    /// <summary>
    /// Offers a cached lookup for :state and :properties, tied to this record's class; null for any
    /// other keyword tells the caller to fall back to ordinary lookup.
    /// </summary>
    public clojure.@lang.ILookupThunk getLookupThunk(clojure.@lang.Keyword k)
    {
      object gclass = ((clojure.@lang.IFn) ClassVar.getRawRoot()).invoke(((object) this));
      switch (clojure.@lang.Util.hasheq(k) & 1)
      {
        case 0:
          if (((object) k) == ((object) PropertiesKey))
          {
            return  new GdGamePropertiesLookupThunk(gclass);
          }
          break;
        case 1:
          if (((object) k) == ((object) StateKey))
          {
            return  new GdGameStateLookupThunk(gclass);
          }
          break;
      }
      return null;
    }

    public object _player_count()
    {
      return ((clojure.@lang.IFn) PlayerCountVar.getRawRoot()).invoke(this.state);
    }

    public object _end_QMARK_()
    {
      return ((clojure.@lang.IFn) EndPredicateVar.getRawRoot()).invoke(this.state);
    }

    public clojure.@lang.IMapEntry entryAt(object k)
    {
      object v = ((clojure.@lang.ILookup) this).valAt(k, ((object) this));
      // Same sentinel trick as containsKey: a miss yields null, and a hit yields an entry even
      // when the value is null.
      return (clojure.@lang.IMapEntry) (((clojure.@lang.Util.identical(((object) this), v))) ? (null) : (clojure.@lang.MapEntry.create(k, v)));
    }

    /// <summary>
    /// how selects the kind of hiding: :state returns a new game whose other players' hand cards
    /// are hidden for input_type, :move hides parts of the given move, and any other value returns
    /// move unchanged. Bit 1 of the hash picks the branch before the reference comparison.
    /// </summary>
    public object _hide_should_not_know(object input_type, object how, object move)
    {
      switch (clojure.@lang.Util.hasheq(how) >> 1 & 1)
      {
        case 0:
          if (how == ((object) StateKey))
          {
            return ((clojure.@lang.IFn) GdGameCtorVar.deref()).invoke(((clojure.@lang.IFn) HideOthersHandCardsVar.getRawRoot()).invoke(state, input_type), properties);
          }
          break;
        case 1:
          if (how == ((object) MoveKey))
          {
            return ((clojure.@lang.IFn) HideMoveShouldNotKnowVar.getRawRoot()).invoke(this.state, input_type, move);
          }
          break;
      }
      return move;
    }

    public void Remove(object key)
    {
      throw new global::System.NotSupportedException();
    }

    public object _cards(object player)
    {
      return ((clojure.@lang.IFn) CardsVar.getRawRoot()).invoke(state, player);
    }

    public bool IsReadOnly
    {
      get { return true; }
    }

    public bool Contains(object k)
    {
      return ((clojure.@lang.Associative) this).containsKey(k);
    }

    public int Count
    {
      get { return ((clojure.@lang.IPersistentMap) this).count(); }
    }

    /// <summary>
    /// The engine returns a map whose :moves entry is converted in one batch from keyword to map
    /// combi-types; its other entries are left as they are.
    /// </summary>
    public object _on_turn_moves()
    {
      return ((clojure.@lang.IFn) UpdateVar.getRawRoot()).invoke(((clojure.@lang.IFn) OnTurnMovesVar.getRawRoot()).invoke(this.state), ((object) MovesKey), BatchUpdateCombiTypeVar.getRawRoot(), KeywordCombiTypeToMapVar.getRawRoot());
    }

    /// <summary>
    /// Adds a key only when it is absent and otherwise throws. The assoc itself goes through a
    /// dynamic call site resolved on this record.
    /// </summary>
    public clojure.@lang.IPersistentMap assocEx(object k, object v)
    {
      if (!(((clojure.@lang.Associative) this).containsKey(k)))
      {
        if ((CallsiteCache == null))
        {
          CallsiteCache = ((global::Magic.CallsiteInstanceMethod02) new global::Magic.CallsiteInstanceMethod02("assoc"));
        }
        return (clojure.@lang.IPersistentMap) CallsiteCache.Invoke(this, k, v);
      }
      else
        throw new global::System.Exception("Key already present");
    }

    int clojure.@lang.IPersistentMap.count()
    {
      // The two fixed fields always count, plus any extra keys; the same rule is repeated for each
      // count interface.
      return 2 + clojure.@lang.RT.count(__extmap);
    }

    public object _hide_others_hand_cards(object player)
    {
      // Returns a new game and leaves this one unchanged; metadata and extra keys are not carried
      // over, because only state and properties are passed to ->GdGame.
      return ((clojure.@lang.IFn) GdGameCtorVar.deref()).invoke(((clojure.@lang.IFn) HideOthersHandCardsVar.getRawRoot()).invoke(state, player), properties);
    }

    public object valAt(object k)
    {
      return ((clojure.@lang.ILookup) this).valAt(k, ((object) null));
    }

    public override int GetHashCode()
    {
      // Computed from the map entries on first use and then cached in __hash.
      int j = this.__hash;
      if (!(clojure.@lang.Numbers.isZero(((long) j))))
      {
        return j;
      }
      else
      {
        int hash = clojure.@lang.APersistentMap.mapHash((clojure.@lang.IPersistentMap) this);
        __hash = hash;
        return hash;
      }
    }

    /// <summary>
    /// Identical references are equal. A different class is unequal even when the entries match,
    /// and otherwise state, properties and extra keys are compared in that order, stopping at the
    /// first mismatch. Metadata is ignored.
    /// </summary>
    public bool equiv(object otherGameState)
    {
      bool identical = clojure.@lang.Util.identical(((object) this), otherGameState);
      object result;
      if (identical)
      {
        result = (object) true;
      }
      else if (!clojure.@lang.Util.identical(((clojure.@lang.IFn) ClassVar.getRawRoot()).invoke(((object) this)), ((clojure.@lang.IFn) ClassVar.getRawRoot()).invoke(otherGameState)))
      {
        result = null;
      }
      else
      {
        nornerio.gd_api.GdGame other = (nornerio.gd_api.GdGame) otherGameState;
        object sameState = ((clojure.@lang.IFn) EqualsVar.getRawRoot()).invoke(state, other.state);
        if (!(sameState is bool ? (bool) sameState : sameState != null))
        {
          result = sameState;
        }
        else
        {
          object sameProperties = ((clojure.@lang.IFn) EqualsVar.getRawRoot()).invoke(properties, other.properties);
          result = (sameProperties is bool ? (bool) sameProperties : sameProperties != null) ? ((clojure.@lang.IFn) EqualsVar.getRawRoot()).invoke(__extmap, other.__extmap) : sameProperties;
        }
      }
      return clojure.@lang.RT.booleanCast(result);
    }

    public object _score()
    {
      // The engine score is reported as one round: {:rounds {:records [score]}, :final score}.
      object score = ((clojure.@lang.IFn) ScoreVar.getRawRoot()).invoke(this.state);
      return clojure.@lang.RT.mapUniqueKeys(RoundsKey, clojure.@lang.RT.mapUniqueKeys(RecordsKey, clojure.@lang.RT.vector(score)), FinalKey, score);
    }

    public int hasheq()
    {
      int k = this.__hasheq;
      if (!(clojure.@lang.Numbers.isZero(((long) k))))
      {
        return k;
      }
      else
      {
        // mapHasheq of the entries is xor-ed with a fixed constant, and the result is cached in
        // __hasheq.
        int hash = (int) (clojure.@lang.Numbers.xor(((long) 1320345129L), (long) (clojure.@lang.APersistentMap.mapHasheq((clojure.@lang.IPersistentMap) this))));
        __hasheq = hash;
        return hash;
      }
    }

    int clojure.@lang.IPersistentCollection.count()
    {
      return 2 + clojure.@lang.RT.count(__extmap);
    }

    clojure.@lang.Associative clojure.@lang.Associative.assoc(object k, object v)
    {
      // :state and :properties replace the matching field, and any other key goes into the
      // extra-key map. Every result is a new record with its hash caches reset to zero, while
      // metadata is kept.
      object isState = ((clojure.@lang.IFn) IdenticalVar.getRawRoot()).invoke((object) StateKey, k);
      if (isState is bool ? (bool) isState : isState != null)
      {
        return  new GdGame(v, properties, __meta, __extmap);
      }
      object isProperties = ((clojure.@lang.IFn) IdenticalVar.getRawRoot()).invoke((object) PropertiesKey, k);
      if (isProperties is bool ? (bool) isProperties : isProperties != null)
      {
        return  new GdGame(state, v, __meta, __extmap);
      }
      else
      {
        return  new GdGame(this.state, this.properties, this.__meta, ((clojure.@lang.IFn) AssocVar.getRawRoot()).invoke(this.__extmap, k, v));
      }
    }

    public object _combi_types(object player, object combi_types)
    {
      return ((clojure.@lang.IFn) CombiTypesVar.getRawRoot()).invoke(state, player, combi_types);
    }

    int clojure.@lang.Counted.count()
    {
      return 2 + clojure.@lang.RT.count(__extmap);
    }

    public object _sub_game_end_QMARK_()
    {
      // Uses the same engine end check as _end_QMARK_.
      return ((clojure.@lang.IFn) EndPredicateVar.getRawRoot()).invoke(this.state);
    }

    public object _moves_from(object provided)
    {
      // Engine moves derived from provided come back with their combi-types in map form.
      return ((clojure.@lang.IFn) BatchUpdateCombiTypeVar.getRawRoot()).invoke(((clojure.@lang.IFn) MovesFromVar.getRawRoot()).invoke(state, provided), KeywordCombiTypeToMapVar.getRawRoot());
    }

    clojure.@lang.IPersistentMap clojure.@lang.IPersistentMap.assoc(object k, object v)
    {
      object isState = ((clojure.@lang.IFn) IdenticalVar.getRawRoot()).invoke((object) StateKey, k);
      if (isState is bool ? (bool) isState : isState != null)
      {
        return  new nornerio.gd_api.GdGame((object) v, (object) this.properties, (object) this.__meta, (object) this.__extmap);
      }
      object isProperties = ((clojure.@lang.IFn) IdenticalVar.getRawRoot()).invoke((object) PropertiesKey, k);
      if (isProperties is bool ? (bool) isProperties : isProperties != null)
      {
        return  new nornerio.gd_api.GdGame((object) this.state, (object) v, (object) this.__meta, (object) this.__extmap);
      }
      else
      {
        return  new nornerio.gd_api.GdGame((object) this.state, (object) this.properties, (object) this.__meta, ((object) ((clojure.@lang.IFn) AssocVar.getRawRoot()).invoke(this.__extmap, k, v)));
      }
    }

    System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator()
    {
      return new clojure.@lang.Runtime.ImmutableDictionaryEnumerator(this);
    }

    public object _advance(object out_type)
    {
      // The incoming step is in map form and is converted to keyword form for the engine. The
      // advanced state is wrapped in a new GdGame with the same properties, so metadata and extra
      // keys are not passed on.
      object gameStep = ((clojure.@lang.IFn) UpdateCombiTypeVar.getRawRoot()).invoke(out_type, MapCombiTypeToKeywordVar.getRawRoot());
      return ((clojure.@lang.IFn) GdGameCtorVar.deref()).invoke(((clojure.@lang.IFn) AdvanceVar.getRawRoot()).invoke(state, gameStep), properties);
    }

    public void Clear()
    {
      throw new global::System.NotSupportedException();
    }

    public bool IsSynchronized
    {
      // The record never changes, so it reports itself as synchronized and serves as its own
      // SyncRoot.
      get { return true; }
    }

    public void CopyTo(global::System.Array array, int index)
    {
      // Copying into an array is not supported and always throws.
      throw new global::System.InvalidOperationException();
    }

    public System.Collections.ICollection Values
    {
      get { return (System.Collections.ICollection) ((clojure.@lang.IFn) SetVar.getRawRoot()).invoke(((clojure.@lang.IFn) ValsVar.getRawRoot()).invoke(this)); }
    }
  }
}

/// <summary>
/// Cached accessor for :properties returned by getLookupThunk.
/// </summary>
public sealed class GdGamePropertiesLookupThunk: clojure.@lang.IObj, clojure.@lang.ILookupThunk
{
  private readonly object gclass;
  private readonly clojure.@lang.IPersistentMap __v;

  public GdGamePropertiesLookupThunk(object gclass)
  {
    this.gclass = gclass;
  }
  public GdGamePropertiesLookupThunk(clojure.@lang.IPersistentMap __meta, object gclass) : this(gclass)
  {
    this.__v = __meta;
  }

  public object @get(object target)
  {
    // Returns the field only when the target's class is the captured class; otherwise the thunk
    // returns itself, which signals a miss so the caller falls back to a full lookup.
    return (clojure.@lang.Util.identical(((object) ((clojure.@lang.IFn) nornerio.gd_api.GdGame.ClassVar.getRawRoot()).invoke(target)), gclass)) ? ((nornerio.gd_api.GdGame) target).properties : ((object) this);
  }

  /// <summary>
  /// Builds a new thunk with the same captured class and the given metadata; the original is left
  /// unchanged.
  /// </summary>
  public clojure.@lang.IObj withMeta(clojure.@lang.IPersistentMap __meta)
  {
    return  new GdGamePropertiesLookupThunk(__meta, gclass);
  }

  public clojure.@lang.IPersistentMap meta()
  {
    return this.__v;
  }
}

/// <summary>
/// Cached accessor for :state, built the same way as the :properties thunk.
/// </summary>
public sealed class GdGameStateLookupThunk: clojure.@lang.IObj, clojure.@lang.ILookupThunk
{
  private readonly object gclass;
  private readonly clojure.@lang.IPersistentMap __v;

  public GdGameStateLookupThunk(object gclass)
  {
    this.gclass = gclass;
  }
  public GdGameStateLookupThunk(clojure.@lang.IPersistentMap __meta, object gclass) : this(gclass)
  {
    this.__v = __meta;
  }

  public object @get(object target)
  {
    // Same class check as the :properties thunk: the state field on a match, the thunk itself on a
    // miss.
    return (clojure.@lang.Util.identical(((object) ((clojure.@lang.IFn) nornerio.gd_api.GdGame.ClassVar.getRawRoot()).invoke(target)), gclass)) ? ((nornerio.gd_api.GdGame) target).state : ((object) this);
  }

  public clojure.@lang.IObj withMeta(clojure.@lang.IPersistentMap __meta)
  {
    return  new GdGameStateLookupThunk(__meta, gclass);
  }

  public clojure.@lang.IPersistentMap meta()
  {
    return this.__v;
  }
}
