/*
 * Wraps one sub-game in an immutable Clojure record that also carries a properties map and a
 * history map, and implements the game protocol on top of that sub-game. Most protocol methods
 * forward to the same protocol function on SubGame. The turn-driving ones (_possible_moves,
 * _robot_move, _robot_play, _next_acts, _next_act, _advance) first ask _end_QMARK_ whether the
 * whole meta game has ended, using the :end-strategy in properties. They then check whether the
 * sub-game has ended, and if so they offer a single :setup-next act at the admin position.
 * _advance carries out that act by putting a fresh sub-game, built by the :next-strategy, in place
 * while keeping properties and history. The rest of the class makes the record act as a persistent
 * map with three fixed fields plus an extension map, with metadata, lazily cached hashes and
 * read-only IDictionary views, and each change returns a new instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;


namespace norsavel.meta_game.core
{
    public partial class MetaGame : Associative, IObj, IPersistentMap, ILookup, IPersistentCollection, IDictionary, clojure.core.protocols.Datafiable, norsavel.game_protocols.game.Game, IRecord, IHashEq, IKeywordLookup, Counted
    {
        /// <summary>
        /// The wrapped game to which almost every protocol call is delegated; whether it has ended
        /// decides between delegating and offering the :setup-next act.
        /// </summary>
        public readonly object SubGame;

        /// <summary>
        /// Settings map read by key: :admin-pos for the position that performs :setup-next,
        /// :end-strategy for _end_QMARK_, :next-strategy for _advance; _advance also accepts it as
        /// a seq of key/value pairs.
        /// </summary>
        public readonly object properties;

        /// <summary>
        /// Map read for :score, :summary and :winner; it is passed through unchanged when a new
        /// sub-game is set up.
        /// </summary>
        public readonly object history;

        /// <summary>
        /// Record metadata; it takes no part in equality or hashing and is kept across assoc,
        /// without and withMeta.
        /// </summary>
        public readonly object __meta;

        /// <summary>
        /// Extra keys assoc'ed beyond the three fields, or null when there are none; count, seq,
        /// lookup and equality all include it.
        /// </summary>
        public readonly object __extmap;

        /// <summary>
        /// Cached map hash; 0 means not yet computed, so a hash that really is 0 is recomputed on
        /// every call.
        /// </summary>
        public int __hash;

        /// <summary>
        /// Cached hasheq with the same 0-means-unset rule; assoc builds instances with both caches
        /// at 0, while withMeta copies them.
        /// </summary>
        public int __hasheq;

        /// <summary>
        /// Interned keywords are compared by reference in valAt, assoc and getLookupThunk, so these
        /// fields must be the same instances that callers pass in.
        /// </summary>
        internal static readonly Keyword PropertiesKey = Keyword.intern(null, "properties");

        internal static readonly Keyword SetupNextKey = Keyword.intern(null, "setup-next");

        internal static readonly Keyword CtorKey = Keyword.intern(null, "ctor");

        internal static readonly Keyword EndStrategyKey = Keyword.intern(null, "end-strategy");

        internal static readonly Keyword ElseKey = Keyword.intern(null, "else");

        internal static readonly Keyword WinnerKey = Keyword.intern(null, "winner");

        internal static readonly Keyword AdminPosKey = Keyword.intern(null, "admin-pos");

        internal static readonly Keyword SubGameKey = Keyword.intern(null, "sub-game");

        internal static readonly Keyword PosKey = Keyword.intern(null, "pos");

        internal static readonly Keyword HistoryKey = Keyword.intern(null, "history");

        internal static readonly Keyword StateKey = Keyword.intern(null, "state");

        internal static readonly Keyword ActKey = Keyword.intern(null, "act");

        internal static readonly Keyword SummaryKey = Keyword.intern(null, "summary");

        internal static readonly Keyword ReasonKey = Keyword.intern(null, "reason");

        internal static readonly Keyword ScoreKey = Keyword.intern(null, "score");

        internal static readonly Keyword GameEndedKey = Keyword.intern(null, "game-ended");

        internal static readonly Keyword NoneKey = Keyword.intern(null, "none");

        internal static readonly Keyword NextStrategyKey = Keyword.intern(null, "next-strategy");

        /// <summary>
        /// Vars are resolved once per type, but most calls read getRawRoot at call time, so
        /// redefining a function takes effect at once and thread-local bindings are ignored; the
        /// -&gt;MetaGame and normal-advance vars go through deref instead.
        /// </summary>
        internal static readonly Var InstantiateMovesVar = RT.var("norsavel.game-protocols.game", "-instantiate-moves");

        internal static readonly Var OnTurnVar = RT.var("norsavel.game-protocols.game", "-on-turn");

        internal static readonly Var NotEmptyVar = RT.var("clojure.core", "not-empty");

        internal static readonly Var ConcatVar = RT.var("clojure.core", "concat");

        internal static readonly Var IntoVar = RT.var("clojure.core", "into");

        internal static readonly Var HideOthersHandCardsVar = RT.var("norsavel.game-protocols.game", "-hide-others-hand-cards");

        internal static readonly Var ClassVar = RT.var("clojure.core", "class");

        internal static readonly Var CardsVar = RT.var("norsavel.game-protocols.game", "-cards");

        internal static readonly Var CombiTypeVar = RT.var("norsavel.game-protocols.game", "-combi-type");

        internal static readonly Var RobotMoveVar = RT.var("norsavel.game-protocols.game", "-robot-move");

        internal static readonly Var NextPosVar = RT.var("norsavel.game-protocols.game", "-next-pos");

        internal static readonly Var ContainsVar = RT.var("clojure.core", "contains?");

        internal static readonly Var DatafyVar = RT.var("norsavel.meta-game.utils", "datafy");

        internal static readonly Var AssocVar = RT.var("clojure.core", "assoc");

        internal static readonly Var IntVar = RT.var("clojure.core", "int");

        internal static readonly Var WithMetaVar = RT.var("clojure.core", "with-meta");

        internal static readonly Var OrderByStrengthVar = RT.var("norsavel.game-protocols.game", "-order-by-strength");

        internal static readonly Var NotVar = RT.var("clojure.core", "not");

        internal static readonly Var MkSetupNextVar = RT.var("norsavel.meta-game.core", "mk-setup-next");

        internal static readonly Var EndQVar = RT.var("norsavel.game-protocols.game", "-end?");

        internal static readonly Var KeysVar = RT.var("clojure.core", "keys");

        internal static readonly Var RobotPlayVar = RT.var("norsavel.game-protocols.game", "-robot-play");

        internal static readonly Var MetaGameFactoryVar = RT.var("norsavel.meta-game.core", "->MetaGame");

        internal static readonly Var PlayerCountVar = RT.var("norsavel.game-protocols.game", "-player-count");

        internal static readonly Var NextActVar = RT.var("norsavel.game-protocols.game", "-next-act");

        internal static readonly Var OnTableVar = RT.var("norsavel.game-protocols.game", "-on-table");

        internal static readonly Var CombiTypesVar = RT.var("norsavel.game-protocols.game", "-combi-types");

        internal static readonly Var ValsVar = RT.var("clojure.core", "vals");

        internal static readonly Var SetVar = RT.var("clojure.core", "set");

        internal static readonly Var NormalAdvanceVar = RT.var("norsavel.meta-game.core", "normal-advance");

        internal static readonly Var SeqVar = RT.var("clojure.core", "seq");

        internal static readonly Var MkEndVar = RT.var("norsavel.meta-game.core", "mk-end?");

        internal static readonly Var EqualsVar = RT.var("clojure.core", "=");

        internal static readonly Var NextActsVar = RT.var("norsavel.game-protocols.game", "-next-acts");

        internal static readonly Var HideShouldNotKnowVar = RT.var("norsavel.game-protocols.game", "-hide-should-not-know");

        internal static readonly Var HandOfVar = RT.var("norsavel.game-protocols.game", "-hand-of");

        internal static readonly Var CountVar = RT.var("clojure.core", "count");

        internal static readonly Var ExInfoVar = RT.var("clojure.core", "ex-info");

        internal static readonly Var PlaysFromVar = RT.var("norsavel.game-protocols.game", "-plays-from");

        internal static readonly Var PossiblePlaysVar = RT.var("norsavel.game-protocols.game", "-possible-plays");

        internal static readonly Var IsSeqVar = RT.var("clojure.core", "seq?");

        internal static readonly Var PostwalkVar = RT.var("clojure.walk", "postwalk");

        internal static readonly Var IdenticalVar = RT.var("clojure.core", "identical?");

        internal static readonly Var AddVar = RT.var("clojure.core", "+");

        internal static readonly Var StrVar = RT.var("clojure.core", "str");

        internal static readonly Var OnTurnMovesVar = RT.var("norsavel.game-protocols.game", "-on-turn-moves");

        internal static readonly Var MovesFromVar = RT.var("norsavel.game-protocols.game", "-moves-from");

        internal static readonly Var PossibleMovesVar = RT.var("norsavel.game-protocols.game", "-possible-moves");

        internal static readonly Var DissocVar = RT.var("clojure.core", "dissoc");

        /// <summary>
        /// One call site per thread, created lazily on first use in assocEx and then reused for
        /// later assoc dispatches on that thread.
        /// </summary>
        [ThreadStatic]
        internal static Magic.CallsiteInstanceMethod02 AssocCallSite;

        /// <summary>
        /// Full constructor; hash and hasheq are stored as given and only serve as caches.
        /// </summary>
        public MetaGame(object subGame, object properties, object history, object meta, object extmap, int hash, int hasheq)
        { SubGame = subGame; this.properties = properties; this.history = history; __meta = meta; __extmap = extmap; __hash = hash; __hasheq = hasheq; }

        public MetaGame(object subGame, object properties, object history, object meta, object extmap)
            : this(subGame, properties, history, meta, extmap, 0, 0) { }

        /// <summary>
        /// Positional form used by the -&gt;MetaGame factory: no metadata, no extra keys and empty
        /// hash caches.
        /// </summary>
        public MetaGame(object subGame, object properties, object history)
            : this(subGame, properties, history, null, null, 0, 0) { }

        /// <summary>
        /// Field names in declaration order, matching the constructor's first three parameters.
        /// </summary>
        public static IPersistentVector getBasis()
        {
            return ((APersistentVector)RT.vector(Symbol.intern(null, "sub-game"), Symbol.intern(null, "properties"), Symbol.intern(null, "history")));
        }

        /// <summary>
        /// Takes the three field keys out of the map and keeps whatever remains as extra keys;
        /// seqOrElse gives null when nothing remains, so {:sub-game g :properties p :history h}
        /// yields an instance whose __extmap is null, and missing field keys become null fields.
        /// </summary>
        public static MetaGame create(IPersistentMap map)
        {
            Keyword key = Keyword.intern(null, "sub-game");
            object subGame = ((ILookup)map).valAt(key, null);
            map = map.without(key);
            key = Keyword.intern(null, "properties");
            object properties = ((ILookup)map).valAt(key, null);
            map = map.without(key);
            key = Keyword.intern(null, "history");
            object history = ((ILookup)map).valAt(key, null);
            map = map.without(key);
            return new MetaGame(subGame, properties, history, null, RT.seqOrElse(map), 0, 0);
        }

        IPersistentMap IPersistentMap.cons(object entry)
        {
            return ((IPersistentMap)((IFn)RT.var("clojure.core", "imap-cons")).invoke(this, entry));
        }

        public IPersistentMap without(object key)
        {
            // Dropping a field leaves a plain map that keeps the metadata; dropping an extra key
            // keeps the record, with nil extra entries once none is left.
            if (RT.booleanCast(((IFn)ContainsVar.getRawRoot()).invoke(RT.set(SubGameKey, PropertiesKey, HistoryKey), key)))
            {
                // The record is copied into an empty array map, metadata is put back on, and then
                // the key is dissociated, so removing :history leaves a plain two-field map.
                return (IPersistentMap)((IFn)DissocVar.getRawRoot()).invoke(((IFn)WithMetaVar.getRawRoot()).invoke(((IFn)IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, this), __meta), key);
            }
            // not-empty turns an extension map emptied by the dissoc back into null, so removing
            // the last extra key gives the same shape that create produces.
            return new MetaGame(SubGame, properties, history, __meta, ((IFn)NotEmptyVar.getRawRoot()).invoke(((IFn)DissocVar.getRawRoot()).invoke(__extmap, key)));
        }

        /// <summary>
        /// There are three cases: the meta game has ended and there are no moves (null), the
        /// sub-game has ended and there is one admin :setup-next move, or the sub-game's own moves
        /// for the player.
        /// </summary>
        public object _possible_moves(object _player_pos)
        {
            object possibleMoves;

            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                if (RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)))
                {
                    // A vector with one move map; the position comes from :admin-pos in properties
                    // and falls back to 100 when that key is absent.
                    possibleMoves = RT.vector(RT.mapUniqueKeys(PosKey, ((IFn)AdminPosKey).invoke(properties, 100L), ActKey, SetupNextKey));
                }
                else
                {
                    possibleMoves = ((IFn)PossibleMovesVar.getRawRoot()).invoke(SubGame, _player_pos);
                }
            }
            else
            {
                possibleMoves = null;
            }

            return possibleMoves;
        }

        public object _instantiate_moves(object _player_pos, object _possible_plays)
        {
            // Delegates unconditionally, with no end-of-game check, unlike _possible_moves.
            return ((IFn)InstantiateMovesVar.getRawRoot()).invoke(SubGame, _player_pos, _possible_plays);
        }

        public IPersistentCollection empty()
        {
            // Records cannot be emptied, because the three fields have no default values.
            throw new InvalidOperationException((string)((IFn)StrVar.getRawRoot()).invoke("Can't create empty: ", "norsavel.meta_game.core.MetaGame"));
        }

        /// <summary>
        /// Follows the same three-way choice as _possible_moves but returns a single move: {:act
        /// :none} after the end, the admin :setup-next move between sub-games, or the sub-game
        /// robot's choice.
        /// </summary>
        public object _robot_move(object _player_pos, object _possible_moves_0)
        {
            object robotMove;

            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                robotMove = RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? RT.mapUniqueKeys(PosKey, ((IFn)AdminPosKey).invoke(properties, 100L), ActKey, SetupNextKey) : ((IFn)RobotMoveVar.getRawRoot()).invoke(SubGame, _player_pos, _possible_moves_0);
            }
            else
            {
                robotMove = RT.mapUniqueKeys(ActKey, NoneKey);
            }

            return robotMove;
        }

        public object datafy()
        {
            // Produces plain data tagged with {:ctor meta-game} metadata; the sub-game is datafied
            // directly, properties are walked so nested values are datafied too, and history is
            // copied as it is.
            return ((IFn)WithMetaVar.getRawRoot()).invoke(RT.mapUniqueKeys(SubGameKey, ((IFn)DatafyVar.getRawRoot()).invoke(SubGame), PropertiesKey, ((IFn)PostwalkVar.getRawRoot()).invoke(DatafyVar.getRawRoot(), properties), HistoryKey, history), RT.mapUniqueKeys(CtorKey, Symbol.intern(null, "meta-game")));
        }

        public object _summary()
        {
            // Both _summary and _winner read the history map as a keyword lookup, so they return
            // null when history is null or lacks the key.
            return SummaryKey.invoke(history);
        }

        public IPersistentMap meta()
        {
            return (IPersistentMap)__meta;
        }

        /// <summary>
        /// Returns an act keyword, not a move map: :none after the end, :setup-next between
        /// sub-games, otherwise the sub-game robot's play.
        /// </summary>
        public object _robot_play(object _player_pos, object _possible_plays)
        {
            object robotPlay;

            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                robotPlay = RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? SetupNextKey : ((IFn)RobotPlayVar.getRawRoot()).invoke(SubGame, _player_pos, _possible_plays);
            }
            else
            {
                robotPlay = NoneKey;
            }

            return robotPlay;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerates the three fields in basis order, followed by the extra entries.
            return ((IEnumerator)new RecordEnumerable(this, RT.vector(SubGameKey, PropertiesKey, HistoryKey), RT.iter(__extmap)).GetEnumerator());
        }

        public object _combi_types(object _cards)
        {
            return ((IFn)CombiTypesVar.getRawRoot()).invoke(SubGame, _cards);
        }

        public object _winner()
        {
            return WinnerKey.invoke(history);
        }

        public object _properties()
        {
            return properties;
        }

        /// <summary>
        /// Between sub-games there is nothing to order, so it returns null; unlike _possible_moves
        /// it does not check whether the meta game has ended.
        /// </summary>
        public object _order_by_strength(object _cards)
        {
            object _order_by_strength1;

            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)))
            {
                _order_by_strength1 = ((IFn)OrderByStrengthVar.getRawRoot()).invoke(SubGame, _cards);
            }
            else
            {
                _order_by_strength1 = null;
            }

            return _order_by_strength1;
        }

        public bool IsFixedSize
        {
            get
            {
                return true;
            }
        }

        public object _next_acts()
        {
            object nextActs;

            // Returns a map from position to allowed acts: empty after the end, {admin-pos
            // [:setup-next]} between sub-games, otherwise the sub-game's map.
            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                nextActs = RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? RT.mapUniqueKeys(((IFn)AdminPosKey).invoke(properties, 100L), RT.vector(SetupNextKey)) : ((IFn)NextActsVar.getRawRoot()).invoke(SubGame);
            }
            else
            {
                nextActs = PersistentArrayMap.EMPTY;
            }

            return nextActs;
        }

        public void Add(object key, object value)
        {
            throw new NotSupportedException();
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        public IObj withMeta(IPersistentMap meta)
        {
            // Only the metadata changes, so the cached hashes stay valid and are carried over.
            return ((IObj)new MetaGame(SubGame, properties, history, meta, __extmap, __hash, __hasheq));
        }

        public ICollection Keys
        {
            get
            {
                // Keys and Values are built as Clojure sets, so values that compare equal
                // collapse; for example, if properties and history are equal maps, Values holds
                // fewer items than Count reports.
                return ((ICollection)((IFn)SetVar.getRawRoot()).invoke(((IFn)KeysVar.getRawRoot()).invoke(this)));
            }
        }

        public ISeq seq()
        {
            // Lazy seq of the three field entries in basis order, followed by the extra entries.
            return ((ISeq)((IFn)SeqVar.getRawRoot()).invoke(((IFn)ConcatVar.getRawRoot()).invoke(RT.vector(MapEntry.create(SubGameKey, SubGame), MapEntry.create(PropertiesKey, properties), MapEntry.create(HistoryKey, history)), __extmap)));
        }

        public object _hand_of(object _pos)
        {
            return ((IFn)HandOfVar.getRawRoot()).invoke(SubGame, _pos);
        }

        public object valAt(object key, object notFound)
        {
            object fieldKey = key;
            // Branches on two bits of the key's hasheq so that at most one reference comparison is
            // made; a keyword that is not one of the three field keys, or that lands in a
            // different branch, is looked up in the extra map.
            switch (Util.hasheq(fieldKey) >> 1 & 3)
            {
                case 0:
                    if (fieldKey == (object)PropertiesKey)
                    {
                        return properties;
                    }
                    break;
                case 1:
                    if (fieldKey == (object)SubGameKey)
                    {
                        return SubGame;
                    }
                    break;
                case 2:
                    if (fieldKey == (object)HistoryKey)
                    {
                        return history;
                    }
                    break;
            }
            // The extra map is null when there are no extra keys, and a lookup on it gives
            // notFound.
            return RT.get(__extmap, key, notFound);
        }

        public object _possible_plays(object _card_play)
        {
            object _possible_plays1;

            // The sub-game's end state alone decides here, as in _order_by_strength.
            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)))
            {
                _possible_plays1 = ((IFn)PossiblePlaysVar.getRawRoot()).invoke(SubGame, _card_play);
            }
            else
            {
                _possible_plays1 = null;
            }

            return _possible_plays1;
        }

        public override bool Equals(object obj)
        {
            // Uses ordinary map equality, so a plain map with the same entries compares equal
            // through Equals, whereas equiv also requires the same class.
            return APersistentMap.mapEquals(((IPersistentMap)this), obj);
        }

        public bool containsKey(object key)
        {
            // Passes the record itself as the not-found sentinel, so a key whose value is null is
            // still reported as present.
            return !Util.identical(this, ((ILookup)this).valAt(key, this));
        }

        IPersistentCollection IPersistentCollection.cons(object entry)
        {
            return ((IPersistentCollection)((IFn)RT.var("clojure.core", "imap-cons")).invoke(this, entry));
        }

        public object _on_table()
        {
            return ((IFn)OnTableVar.getRawRoot()).invoke(SubGame);
        }

        /// <summary>
        /// Same three-way choice as _next_acts, but for the single next act keyword.
        /// </summary>
        public object _next_act()
        {
            object _next_act1;

            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                _next_act1 = RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? SetupNextKey : ((IFn)NextActVar.getRawRoot()).invoke(SubGame);
            }
            else
            {
                _next_act1 = NoneKey;
            }

            return _next_act1;
        }

        /// <summary>
        /// Gives fast keyword-lookup thunks for the three fields, each built with the record's
        /// class so that it can check the target type; returning null for any other key makes the
        /// caller use the general lookup path.
        /// </summary>
        public ILookupThunk getLookupThunk(Keyword key)
        {
            object recordClass = ((IFn)ClassVar.getRawRoot()).invoke(this);
            object obj = key;
            switch (Util.hasheq(obj) >> 1 & 3)
            {
                case 0:
                    if (obj == (object)PropertiesKey)
                        return new PropertiesThunk(recordClass);
                    break;
                case 1:
                    if (obj == (object)SubGameKey)
                        return new SubGameThunk(recordClass);
                    break;
                case 2:
                    if (obj == (object)HistoryKey)
                        return new HistoryThunk(recordClass);
                    break;
            }

            return null;
        }

        public object _player_count()
        {
            return ((IFn)PlayerCountVar.getRawRoot()).invoke(SubGame);
        }

        /// <summary>
        /// Builds an end predicate from the :end-strategy in properties and asks it about this game
        /// together with the score and summary from history; every end check on the meta game comes
        /// through here.
        /// </summary>
        public object _end_QMARK_()
        {
            object endFn = ((IFn)MkEndVar.getRawRoot()).invoke(EndStrategyKey.invoke(properties));
            return ((IFn)endFn).invoke(this, ScoreKey.invoke(history), SummaryKey.invoke(history));
        }

        public IMapEntry entryAt(object key)
        {
            // The same sentinel trick as containsKey: entryAt gives null only when the key is
            // really absent, not when it maps to null.
            object value = ((ILookup)this).valAt(key, this);
            return ((IMapEntry)(Util.identical(this, value) ? null : MapEntry.create(key, value)));
        }

        public object _hide_should_not_know(object _player_pos, object _kind, object _target)
        {
            object _hide_should_not_know1;

            // For :state the sub-game hides information in itself, ignoring _target, and the
            // result is wrapped again with the same properties and history; for any other kind the
            // sub-game's result is returned as it is, not wrapped.
            if (!RT.booleanCast(((IFn)EqualsVar.getRawRoot()).invoke(StateKey, _kind)))
            {
                _hide_should_not_know1 = ((IFn)HideShouldNotKnowVar.getRawRoot()).invoke(SubGame, _player_pos, _kind, _target);
            }
            else
            {
                object hiddenSubGame = ((IFn)HideShouldNotKnowVar.getRawRoot()).invoke(SubGame, _player_pos, _kind, SubGame);
                _hide_should_not_know1 = ((IFn)MetaGameFactoryVar.deref()).invoke(hiddenSubGame, properties, history);
            }

            return _hide_should_not_know1;
        }

        public void Remove(object key)
        {
            throw new NotSupportedException();
        }

        public object _cards(object _on)
        {
            return ((IFn)CardsVar.getRawRoot()).invoke(SubGame, _on);
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public object _plays_from(object _moves)
        {
            return ((IFn)PlaysFromVar.getRawRoot()).invoke(SubGame, _moves);
        }

        public bool Contains(object key)
        {
            return ((Associative)this).containsKey(key);
        }

        public int Count
        {
            get
            {
                // Forwards to the explicit count implementation: 3 fields plus the extra entries,
                // so one extra key gives 4.
                return ((IPersistentMap)this).count();
            }
        }

        public object this[object key]
        {
            get
            {
                return ((ILookup)this).valAt(key);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public object _on_turn_moves()
        {
            return ((IFn)OnTurnMovesVar.getRawRoot()).invoke(SubGame);
        }

        public IPersistentMap assocEx(object key, object value)
        {
            object result;
            // Fails when the key is present, including a field key whose value is null, because
            // containsKey uses the sentinel check.
            if (!((Associative)this).containsKey(key))
            {
                if (AssocCallSite == null)
                {
                    AssocCallSite = new Magic.CallsiteInstanceMethod02("assoc");
                }
                result = AssocCallSite.Invoke(this, key, value);
            }
            else
            {
                throw new Exception("Key already present");
            }

            return (IPersistentMap)result;
        }

        int IPersistentMap.count()
        {
            return 3 + RT.count(__extmap);
        }

        public object _hide_others_hand_cards(object _player_pos)
        {
            object hiddenSubGame = ((IFn)HideOthersHandCardsVar.getRawRoot()).invoke(SubGame, _player_pos);
            // The sub-game with other players' hands hidden is wrapped again through the factory,
            // which drops metadata and extra keys.
            return ((IFn)MetaGameFactoryVar.deref()).invoke(hiddenSubGame, properties, history);
        }

        public object valAt(object key)
        {
            return ((ILookup)this).valAt(key, null);
        }

        public override int GetHashCode()
        {
            int hashCode = __hash;
            int result;
            // A zero cache means the map hash has not been computed yet; the result is stored so
            // that later calls skip the walk over the entries.
            if (hashCode != 0)
            {
                result = hashCode;
            }
            else
            {
                int num = APersistentMap.mapHash((IPersistentMap)this);
                __hash = num;
                result = num;
            }
            return result;
        }

        public bool equiv(object other)
        {
            bool same = Util.identical(this, other);
            object result;

            if (!same)
            {
                // Different classes give null here, which booleanCast turns into false, so a plain
                // map never equals a MetaGame under equiv.
                if (!Util.identical(((IFn)ClassVar.getRawRoot()).invoke(this), ((IFn)ClassVar.getRawRoot()).invoke(other)))
                {
                    result = null;
                }
                else
                {
                    MetaGame otherGame = (MetaGame)other;
                    // The fields are compared in basis order and the comparison stops at the first
                    // one that differs; the extra maps are compared last.
                    object subGameEqual = ((IFn)EqualsVar.getRawRoot()).invoke(SubGame, otherGame.SubGame);
                    if (!RT.booleanCast(subGameEqual))
                    {
                        result = subGameEqual;
                    }
                    else
                    {
                        object propertiesEqual = ((IFn)EqualsVar.getRawRoot()).invoke(properties, otherGame.properties);
                        if (!RT.booleanCast(propertiesEqual))
                        {
                            result = propertiesEqual;
                        }
                        else
                        {
                            object historyEqual = ((IFn)EqualsVar.getRawRoot()).invoke(history, otherGame.history);
                            result = RT.booleanCast(historyEqual) ? ((IFn)EqualsVar.getRawRoot()).invoke(__extmap, otherGame.__extmap) : historyEqual;
                        }
                    }
                }
            }
            else
            {
                result = same;
            }

            return RT.booleanCast(result);
        }

        public object _next_pos()
        {
            // When the sub-game has ended this reports 0, not the :admin-pos from properties that
            // the move methods use.
            return RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? (object)0L : ((IFn)NextPosVar.getRawRoot()).invoke(SubGame);
        }

        public object _score()
        {
            return ScoreKey.invoke(history);
        }

        public int hasheq()
        {
            int cached = __hasheq;
            int result;
            if (cached != 0)
            {
                result = cached;
            }
            else
            {
                // The map hasheq is combined with a fixed per-type constant, so the result differs
                // from that of a plain map with the same entries, and it is cached like __hash.
                int computed = (int)Numbers.xor(-1045385198L, (long)APersistentMap.mapHasheq((IPersistentMap)this));
                __hasheq = computed;
                result = computed;
            }
            return result;
        }

        int IPersistentCollection.count()
        {
            return 3 + RT.count(__extmap);
        }

        public object _combi_type(object _cards)
        {
            return ((IFn)CombiTypeVar.getRawRoot()).invoke(SubGame, _cards);
        }

        Associative Associative.assoc(object key, object value)
        {
            object identical = IdenticalVar.getRawRoot();
            object fieldKey = key;
            MetaGame metaGame;

            // Field keys are matched by reference; a new instance is built each time with empty
            // hash caches, while metadata and extra keys are carried over.
            if (!RT.booleanCast(((IFn)identical).invoke(SubGameKey, fieldKey)))
            {
                if (!RT.booleanCast(((IFn)identical).invoke(PropertiesKey, fieldKey)))
                {
                    // Any key other than the three field keys goes into the extra map, which is
                    // created if it was null.
                    metaGame = RT.booleanCast(((IFn)identical).invoke(HistoryKey, fieldKey)) ? new MetaGame(SubGame, properties, value, __meta, __extmap) : new MetaGame(SubGame, properties, history, __meta, ((IFn)AssocVar.getRawRoot()).invoke(__extmap, key, value));
                }
                else
                {
                    metaGame = new MetaGame(SubGame, value, history, __meta, __extmap);
                }
            }
            else
            {
                metaGame = new MetaGame(value, properties, history, __meta, __extmap);
            }

            return (Associative)metaGame;
        }

        public object _combi_types(object _cards, object _option)
        {
            return ((IFn)CombiTypesVar.getRawRoot()).invoke(SubGame, _cards, _option);
        }

        int Counted.count()
        {
            return 3 + RT.count(__extmap);
        }

        public object _sub_game_end_QMARK_()
        {
            return ((IFn)EndQVar.getRawRoot()).invoke(SubGame);
        }

        public object _moves_from(object _plays)
        {
            return ((IFn)MovesFromVar.getRawRoot()).invoke(SubGame, _plays);
        }

        /// <summary>
        /// Same logic as Associative.assoc, exposed through the IPersistentMap interface.
        /// </summary>
        IPersistentMap IPersistentMap.assoc(object key, object value)
        {
            object identical = IdenticalVar.getRawRoot();
            object fieldKey = key;
            MetaGame metaGame;
            if (!RT.booleanCast(((IFn)identical).invoke(SubGameKey, fieldKey)))
            {
                if (!RT.booleanCast(((IFn)identical).invoke(PropertiesKey, fieldKey)))
                {
                    metaGame = RT.booleanCast(((IFn)identical).invoke(HistoryKey, fieldKey)) ? new MetaGame(SubGame, properties, value, __meta, __extmap) : new MetaGame(SubGame, properties, history, __meta, ((IFn)AssocVar.getRawRoot()).invoke(__extmap, key, value));
                }
                else
                {
                    metaGame = new MetaGame(SubGame, value, history, __meta, __extmap);
                }
            }
            else
            {
                metaGame = new MetaGame(value, properties, history, __meta, __extmap);
            }

            return (IPersistentMap)metaGame;
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return ((IDictionaryEnumerator)(new clojure.lang.Runtime.ImmutableDictionaryEnumerator(this)));
        }

        public object _advance(object _requested_pos)
        {
            // When properties is a seq of key/value pairs, it is turned into a hash map first, so
            // :next-strategy can be read from either shape.
            object obj = properties;

            object map = RT.booleanCast(((IFn)IsSeqVar.getRawRoot()).invoke(obj)) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)obj)) : obj;

            object nextStrategy = RT.get(map, NextStrategyKey);
            object advanced;
            if (!RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(this)))
            {
                // Between sub-games, mk-setup-next turns the strategy into a function that builds
                // the next sub-game from the one that just ended, and the result is wrapped with
                // the same properties and history; otherwise normal-advance handles the requested
                // position.
                advanced = RT.booleanCast(((IFn)EndQVar.getRawRoot()).invoke(SubGame)) ? ((IFn)MetaGameFactoryVar.deref()).invoke(((IFn)((IFn)MkSetupNextVar.getRawRoot()).invoke(nextStrategy)).invoke(SubGame), properties, history) : ((IFn)NormalAdvanceVar.deref()).invoke(this, _requested_pos);
            }
            else
            {
                // Advancing a game that has ended throws ex-info with {:reason :game-ended}; the
                // check on the meta game comes before the check on the sub-game.
                throw (Exception)((IFn)ExInfoVar.getRawRoot()).invoke("Game ended", RT.mapUniqueKeys(ReasonKey, GameEndedKey));
            }
            return advanced;
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public object _on_turn()
        {
            return ((IFn)OnTurnVar.getRawRoot()).invoke(SubGame);
        }

        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }

        public void CopyTo(Array array, int index)
        {
            // Copying into a .NET array is refused; callers need to use seq or the enumerators
            // instead.
            throw new InvalidOperationException();
        }

        public ICollection Values
        {
            get
            {
                return ((ICollection)((IFn)SetVar.getRawRoot()).invoke(((IFn)ValsVar.getRawRoot()).invoke(this)));
            }
        }
    }
}
