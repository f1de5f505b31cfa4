/*
 * Holds one immutable card-game state as a record with seven fixed fields (players, on-table,
 * on-turn, next-pos, move-cnt, game-over?, rules) that also acts as a persistent Clojure map, with
 * any other keys kept in __extmap. Lookups send the fixed keywords to their fields using a 3-bit
 * slice of the key's hash plus a reference check, and fall back to __extmap. assoc returns a new
 * record with one slot replaced, and _update derives the next state from a move by calling
 * functions through static Vars whose roots are read at each call. Both hashes are computed lazily
 * and cached.
 */
using System;
using System.Collections;
using clojure.lang;
using clojure.core.protocols;

namespace norsavel.big_two.state
{
    public partial class BTGameState : Associative, GameState, IObj, IPersistentMap, ILookup, IPersistentCollection, IDictionary, Datafiable, IRecord, IHashEq, IKeywordLookup, Counted
    {
        /// <summary>
        /// Fixed fields in basis order. They are read-only, so every change builds a new record
        /// through a constructor.
        /// </summary>
        public readonly object players;
        public readonly object OnTable;
        public readonly object OnTurn;
        public readonly object NextPos;
        public readonly object MoveCount;
        public readonly object GameOver;
        public readonly object rules;
        /// <summary>
        /// __meta is never compared by equiv and never hashed. __extmap holds keys outside the
        /// seven fields and is null when there are none.
        /// </summary>
        public readonly object __meta;
        public readonly object __extmap;
        /// <summary>
        /// Hash caches where zero means not yet computed, so a hash that really computes to zero is
        /// recomputed on every call.
        /// </summary>
        public int __hash;
        public int __hasheq;

        /// <summary>
        /// Keyword.intern returns the same instance for the same name, which valAt and
        /// getLookupThunk rely on when they compare keys with ==.
        /// </summary>
        internal static Keyword StartLineKey;
        internal static Keyword InvalidCombinationKey;
        internal static Keyword LastMoveOnlyKey;
        internal static Keyword SourceSpanKey;
        internal static Keyword CombiKey;
        internal static Keyword GameHasEndedKey;
        internal static Keyword ElseKey;
        internal static Keyword OnTurnKey;
        internal static Keyword MissingStarterCardKey;
        internal static Keyword CardsToBeatKey;
        internal static Keyword GameOverKey;
        internal static Keyword NextPosKey;
        internal static Keyword EndColumnKey;
        internal static Keyword MoveCountKey;
        internal static Keyword PosKey;
        internal static Keyword OnTableKey;
        internal static Keyword CardsPlayedKey;
        internal static Keyword UnknownCardCannotBePlayedKey;
        internal static Keyword RulesKey;
        internal static Keyword ColumnKey;
        internal static Keyword PassEnabledKey;
        internal static Keyword PlayerCardsKey;
        internal static Keyword ReasonKey;
        internal static Keyword PassValidKey;
        internal static Keyword LineKey;
        internal static Keyword NotOnPosKey;
        internal static Keyword CardsPlayerKey;
        internal static Keyword NotLastMoveKey;
        internal static Keyword CardsKey;
        internal static Keyword NotHaveCardsKey;
        internal static Keyword EndLineKey;
        internal static Keyword StartColumnKey;
        internal static Keyword PlayersKey;
        internal static Keyword CannotPassKey;
        internal static Keyword CanNotBeatKey;
        internal static Keyword StartCardKey;
        internal static Keyword MustContainKey;
        internal static Keyword StartPosKey;
        /// <summary>
        /// Each Var is resolved once here, but every use calls getRawRoot, so a root redefined
        /// later takes effect at the next call.
        /// </summary>
        internal static Var NotEmptyVar;
        internal static Var ConcatVar;
        internal static Var IntoVar;
        internal static Var PassValidVar;
        internal static Var ClassVar;
        internal static Var UpdateNextPosVar;
        internal static Var ContainsVar;
        internal static Var AssocVar;
        internal static Var UpdateOnTableVar;
        internal static Var IntVar;
        internal static Var WithMetaVar;
        internal static Var NotVar;
        internal static Var UpdatePlayersVar;
        internal static Var UnknownCardVar;
        internal static Var KeysVar;
        internal static Var IncVar;
        internal static Var PlayerCountVar;
        internal static Var ValsVar;
        internal static Var SetVar;
        internal static Var CanBeatVar;
        internal static Var SeqVar;
        internal static Var EqualsVar;
        internal static Var HandOfVar;
        internal static Var LastMoveVar;
        internal static Var NotEqualsVar;
        internal static Var UpdateVar;
        internal static Var FilterVar;
        internal static Var MapvVar;
        internal static Var MapVar;
        internal static Var CountVar;
        internal static Var PassEnabledVar;
        internal static Var NthVar;
        internal static Var VectorVar;
        internal static Var PostwalkVar;
        internal static Var TypeVar;
        internal static Var SomeVar;
        internal static Var IdenticalVar;
        internal static Var AddVar;
        internal static Var DatafyVar;
        internal static Var StrVar;
        internal static Var OnTableVar;
        internal static Var MapIndexedVar;
        internal static Var SecondVar;
        internal static Var VecVar;
        internal static Var EmptyCombiVar;
        internal static Var PassVar;
        internal static Var CombiContainsVar;
        internal static Var UpdateOnTurnVar;
        internal static Var FirstVar;
        internal static Var DissocVar;
        internal static Var FirstMoveValidVar;
        /// <summary>
        /// Each thread gets its own call site. ThreadStatic fields start null on every thread,
        /// which is why assocEx checks for null before use.
        /// </summary>
        [ThreadStatic] internal static Magic.CallsiteInstanceMethod02 AssocCallSite;

        /// <summary>
        /// RT.var finds or creates each var by namespace and name, so this runs even if a var is
        /// still unbound; an unbound var only fails when it is invoked.
        /// </summary>
        static BTGameState()
        {
            StartLineKey = Keyword.intern((string)null, "start-line");
            InvalidCombinationKey = Keyword.intern((string)null, "invalid-combination");
            LastMoveOnlyKey = Keyword.intern((string)null, "last-move-only");
            SourceSpanKey = Keyword.intern((string)null, "source-span");
            CombiKey = Keyword.intern((string)null, "combi");
            GameHasEndedKey = Keyword.intern((string)null, "game-has-ended");
            ElseKey = Keyword.intern((string)null, "else");
            OnTurnKey = Keyword.intern((string)null, "on-turn");
            MissingStarterCardKey = Keyword.intern((string)null, "missing-starter-card");
            CardsToBeatKey = Keyword.intern((string)null, "cards-to-beat");
            GameOverKey = Keyword.intern((string)null, "game-over?");
            NextPosKey = Keyword.intern((string)null, "next-pos");
            EndColumnKey = Keyword.intern((string)null, "end-column");
            MoveCountKey = Keyword.intern((string)null, "move-cnt");
            PosKey = Keyword.intern((string)null, "pos");
            OnTableKey = Keyword.intern((string)null, "on-table");
            CardsPlayedKey = Keyword.intern((string)null, "cards-played");
            UnknownCardCannotBePlayedKey = Keyword.intern((string)null, "unknown-card-cannot-be-played");
            RulesKey = Keyword.intern((string)null, "rules");
            ColumnKey = Keyword.intern((string)null, "column");
            PassEnabledKey = Keyword.intern((string)null, "pass-enabled?");
            PlayerCardsKey = Keyword.intern((string)null, "player-cards");
            ReasonKey = Keyword.intern((string)null, "reason");
            PassValidKey = Keyword.intern((string)null, "pass-valid?");
            LineKey = Keyword.intern((string)null, "line");
            NotOnPosKey = Keyword.intern((string)null, "not-on-pos");
            CardsPlayerKey = Keyword.intern((string)null, "cards-player");
            NotLastMoveKey = Keyword.intern((string)null, "not-last-move");
            CardsKey = Keyword.intern((string)null, "cards");
            NotHaveCardsKey = Keyword.intern((string)null, "not-have-cards");
            EndLineKey = Keyword.intern((string)null, "end-line");
            StartColumnKey = Keyword.intern((string)null, "start-column");
            PlayersKey = Keyword.intern((string)null, "players");
            CannotPassKey = Keyword.intern((string)null, "cannot-pass");
            CanNotBeatKey = Keyword.intern((string)null, "can-not-beat");
            StartCardKey = Keyword.intern((string)null, "start-card");
            MustContainKey = Keyword.intern((string)null, "must-contain");
            StartPosKey = Keyword.intern((string)null, "start-pos");
            NotEmptyVar = RT.var("clojure.core", "not-empty");
            ConcatVar = RT.var("clojure.core", "concat");
            IntoVar = RT.var("clojure.core", "into");
            PassValidVar = RT.var("norsavel.big-two.state", "pass-valid?");
            ClassVar = RT.var("clojure.core", "class");
            UpdateNextPosVar = RT.var("norsavel.big-two.state", "update-next-pos");
            ContainsVar = RT.var("clojure.core", "contains?");
            AssocVar = RT.var("clojure.core", "assoc");
            UpdateOnTableVar = RT.var("norsavel.big-two.state", "update-on-table");
            IntVar = RT.var("clojure.core", "int");
            WithMetaVar = RT.var("clojure.core", "with-meta");
            NotVar = RT.var("clojure.core", "not");
            UpdatePlayersVar = RT.var("norsavel.big-two.state", "update-players");
            UnknownCardVar = RT.var("norsavel.poker-utils.card", "unknown-card?");
            KeysVar = RT.var("clojure.core", "keys");
            IncVar = RT.var("clojure.core", "inc");
            PlayerCountVar = RT.var("norsavel.big-two.state", "-player-count");
            ValsVar = RT.var("clojure.core", "vals");
            SetVar = RT.var("clojure.core", "set");
            CanBeatVar = RT.var("norsavel.big-two.combination", "can-beat?");
            SeqVar = RT.var("clojure.core", "seq");
            EqualsVar = RT.var("clojure.core", "=");
            HandOfVar = RT.var("norsavel.big-two.state", "-hand-of");
            LastMoveVar = RT.var("norsavel.big-two.state", "last-move?");
            NotEqualsVar = RT.var("clojure.core", "not=");
            UpdateVar = RT.var("clojure.core", "update");
            FilterVar = RT.var("clojure.core", "filter");
            MapvVar = RT.var("clojure.core", "mapv");
            MapVar = RT.var("clojure.core", "map");
            CountVar = RT.var("clojure.core", "count");
            PassEnabledVar = RT.var("norsavel.big-two.state", "pass-enabled?");
            NthVar = RT.var("clojure.core", "nth");
            VectorVar = RT.var("clojure.core", "vector");
            PostwalkVar = RT.var("clojure.walk", "postwalk");
            TypeVar = RT.var("norsavel.big-two.combination", "-type");
            SomeVar = RT.var("clojure.core", "some");
            IdenticalVar = RT.var("clojure.core", "identical?");
            AddVar = RT.var("clojure.core", "+");
            DatafyVar = RT.var("norsavel.big-two.utils", "datafy");
            StrVar = RT.var("clojure.core", "str");
            OnTableVar = RT.var("norsavel.big-two.state", "-on-table");
            MapIndexedVar = RT.var("clojure.core", "map-indexed");
            SecondVar = RT.var("clojure.core", "second");
            VecVar = RT.var("clojure.core", "vec");
            EmptyCombiVar = RT.var("norsavel.big-two.combination", "empty-combi?");
            PassVar = RT.var("norsavel.big-two.state", "pass?");
            CombiContainsVar = RT.var("norsavel.big-two.combination", "-contains?");
            UpdateOnTurnVar = RT.var("norsavel.big-two.state", "update-on-turn");
            FirstVar = RT.var("clojure.core", "first");
            DissocVar = RT.var("clojure.core", "dissoc");
            FirstMoveValidVar = RT.var("norsavel.big-two.state", "first-move-valid?");
        }

        /// <summary>
        /// Full constructor. Taking the stored hash and hasheq lets withMeta keep the caches, since
        /// metadata enters neither hash.
        /// </summary>
        public BTGameState(object players, object onTable, object onTurn, object nextPos, object moveCount, object gameOver, object rules, object meta, object extmap, int hash, int hashEq)
        {
            this.players = players;
            this.OnTable = onTable;
            this.OnTurn = onTurn;
            this.NextPos = nextPos;
            this.MoveCount = moveCount;
            this.GameOver = gameOver;
            this.rules = rules;
            this.__meta = meta;
            this.__extmap = extmap;
            this.__hash = hash;
            this.__hasheq = hashEq;
        }

        /// <summary>
        /// Resets both hash caches to zero. Both assoc methods build through this form because
        /// replacing any value can change the hashes.
        /// </summary>
        public BTGameState(object players, object onTable, object onTurn, object nextPos, object moveCount, object gameOver, object rules, object meta, object extmap)
            : this(players, onTable, onTurn, nextPos, moveCount, gameOver, rules, meta, extmap, 0, 0) { }

        /// <summary>
        /// Seven-field form with no metadata and no extra keys. _update builds through it, so a
        /// state produced by a move drops both __meta and __extmap.
        /// </summary>
        public BTGameState(object players, object onTable, object onTurn, object nextPos, object moveCount, object gameOver, object rules)
            : this(players, onTable, onTurn, nextPos, moveCount, gameOver, rules, (object)null, (object)null, 0, 0) { }

        /// <summary>
        /// Field names as symbols. Their order must match the constructor parameters and the key
        /// order used by seq, enumeration and create.
        /// </summary>
        public static IPersistentVector getBasis()
        {
            return (IPersistentVector)RT.vector((object)Symbol.intern((string)null, "players"), (object)Symbol.intern((string)null, "on-table"), (object)Symbol.intern((string)null, "on-turn"), (object)Symbol.intern((string)null, "next-pos"), (object)Symbol.intern((string)null, "move-cnt"), (object)Symbol.intern((string)null, "game-over?"), (object)Symbol.intern((string)null, "rules"));
        }

        /// <summary>
        /// Builds a record from any map: each of the seven keywords is read and then removed, an
        /// absent key gives a null field, and what remains becomes __extmap. Example: {:players p
        /// :on-turn 0 :x 1} gives players p and on-turn 0, leaves the other five fields null, and
        /// sets __extmap to {:x 1}. With no leftovers, RT.seqOrElse stores null rather than an
        /// empty map.
        /// </summary>
        public static BTGameState create(IPersistentMap map)
        {
            Keyword key = Keyword.intern((string)null, "players");
            object players = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "on-table");
            object onTable = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "on-turn");
            object onTurn = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "next-pos");
            object nextPos = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "move-cnt");
            object moveCount = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "game-over?");
            object gameOver = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            key = Keyword.intern((string)null, "rules");
            object rules = ((ILookup)map).valAt((object)key, (object)null);
            map = map.without((object)key);
            return new BTGameState(players, onTable, onTurn, nextPos, moveCount, gameOver, rules, (object)null, (object)RT.seqOrElse((object)map), 0, 0);
        }

        public object this[object key]
        {
            // Reads go through valAt, so a missing key gives null. Writes always throw because the
            // record cannot change in place.
            get => ((ILookup)this).valAt(key);
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the next state from move while reading only the current record. players comes
        /// from update-players(this, move) and on-table from update-on-table(player count, OnTable,
        /// move). on-turn comes from update-on-turn(OnTurn, move, NextPos, empty-combi? of the
        /// first OnTable element) and next-pos from update-next-pos(NextPos, player count).
        /// move-cnt is incremented, game-over? comes from last-move?(this, move), and rules carry
        /// over. Because every argument reads this and not the new record, their evaluation order
        /// does not change the result.
        /// </summary>
        public object _update(object move) => (object)new BTGameState((object)((IFn)(object)UpdatePlayersVar.getRawRoot()).invoke((object)this, move), (object)((IFn)(object)UpdateOnTableVar.getRawRoot()).invoke((object)((IFn)(object)PlayerCountVar.getRawRoot()).invoke((object)this), this.OnTable, move), (object)((IFn)(object)UpdateOnTurnVar.getRawRoot()).invoke(this.OnTurn, move, this.NextPos, (object)((IFn)(object)EmptyCombiVar.getRawRoot()).invoke((object)((IFn)(object)FirstVar.getRawRoot()).invoke(this.OnTable))), (object)((IFn)(object)UpdateNextPosVar.getRawRoot()).invoke(this.NextPos, (object)((IFn)(object)PlayerCountVar.getRawRoot()).invoke((object)this)), (object)((IFn)(object)IncVar.getRawRoot()).invoke(this.MoveCount), (object)((IFn)(object)LastMoveVar.getRawRoot()).invoke((object)this, move), this.rules);

        /// <summary>
        /// Delegates conj to clojure.core/imap-cons, which RT.var looks up on every call instead of
        /// through a cached static Var.
        /// </summary>
        IPersistentMap IPersistentMap.cons(object item) => (IPersistentMap)((IFn)(object)RT.var("clojure.core", "imap-cons")).invoke((object)this, item);

        /// <summary>
        /// A record cannot exist without its fixed fields, so empty always throws.
        /// </summary>
        public IPersistentCollection empty() => throw new InvalidOperationException((string)((IFn)(object)StrVar.getRawRoot()).invoke((object)"Can't create empty: ", (object)"norsavel.big_two.state.BTGameState"));

        /// <summary>
        /// Returns only the first element of OnTable, the same element that _update passes to
        /// empty-combi?.
        /// </summary>
        public object _on_table() => ((IFn)(object)FirstVar.getRawRoot()).invoke(this.OnTable);

        public IPersistentMap meta() => (IPersistentMap)this.__meta;

        /// <summary>
        /// Yields the seven fixed keys in basis order first, then the entries of __extmap.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => (IEnumerator)new RecordEnumerable((ILookup)this, (IPersistentVector)RT.vector((object)PlayersKey, (object)OnTableKey, (object)OnTurnKey, (object)NextPosKey, (object)MoveCountKey, (object)GameOverKey, (object)RulesKey), RT.iter(this.__extmap)).GetEnumerator();

        public bool IsFixedSize => true;

        public void Add(object key, object value) => throw new NotSupportedException();

        public object SyncRoot => this;

        /// <summary>
        /// Passes the cached hashes on unchanged, because metadata is left out of both hash
        /// computations and out of equiv.
        /// </summary>
        public IObj withMeta(IPersistentMap meta) => (IObj)new BTGameState((object)this.players, (object)this.OnTable, (object)this.OnTurn, (object)this.NextPos, (object)this.MoveCount, (object)this.GameOver, (object)this.rules, (object)meta, (object)this.__extmap, this.__hash, this.__hasheq);

        /// <summary>
        /// Builds a new set of the keys each time the property is read.
        /// </summary>
        public ICollection Keys => (ICollection)((IFn)(object)SetVar.getRawRoot()).invoke((object)((IFn)(object)KeysVar.getRawRoot()).invoke((object)this));

        /// <summary>
        /// The seven fixed entries come first in basis order, then __extmap. Fields holding null
        /// still appear as entries, matching a count that is never below 7.
        /// </summary>
        public ISeq seq() => (ISeq)((IFn)(object)SeqVar.getRawRoot()).invoke((object)((IFn)(object)ConcatVar.getRawRoot()).invoke((object)RT.vector((object)MapEntry.create((object)PlayersKey, this.players), (object)MapEntry.create((object)OnTableKey, this.OnTable), (object)MapEntry.create((object)OnTurnKey, this.OnTurn), (object)MapEntry.create((object)NextPosKey, this.NextPos), (object)MapEntry.create((object)MoveCountKey, (object)this.MoveCount), (object)MapEntry.create((object)GameOverKey, (object)this.GameOver), (object)MapEntry.create((object)RulesKey, this.rules)), this.__extmap));

        /// <summary>
        /// Picks a bucket from bits 22 to 24 of the key's hasheq, then confirms the match by
        /// reference against the interned keyword. A key that lands in a bucket but is not that
        /// exact keyword falls through to __extmap, as does every key in bucket 4, which has no
        /// field. A field holding null returns null, not notFound.
        /// </summary>
        public object valAt(object key, object notFound)
        {
            switch (Util.hasheq(key) >> 22 & 7) {
                case 0:
                    if (key == (object)OnTurnKey)
                        return this.OnTurn;
                    break;
                case 1:
                    if (key == (object)MoveCountKey)
                        return (object)this.MoveCount;
                    break;
                case 2:
                    if (key == (object)OnTableKey)
                        return this.OnTable;
                    break;
                case 3:
                    if (key == (object)PlayersKey)
                        return (object)this.players;
                    break;
                case 5:
                    if (key == (object)RulesKey)
                        return (object)this.rules;
                    break;
                case 6:
                    if (key == (object)NextPosKey)
                        return this.NextPos;
                    break;
                case 7:
                    if (key == (object)GameOverKey)
                        return (object)this.GameOver;
                    break;
            }

            // Keys outside the fixed seven end up here. RT.get on a null __extmap returns
            // notFound.
            return RT.get(this.__extmap, key, notFound);
        }

        /// <summary>
        /// Compares as a map only, so a plain map with the same entries is Equals to the record,
        /// while equiv also requires the same class.
        /// </summary>
        public override bool Equals(object other) => APersistentMap.mapEquals((IPersistentMap)this, other);

        /// <summary>
        /// Number of entries in players. _update passes it to update-on-table and update-next-pos.
        /// </summary>
        public object _player_count() => RT.count(this.players);

        /// <summary>
        /// Uses the record itself as the notFound sentinel, so a key mapped to null still counts as
        /// present. Every fixed key is therefore always present, whatever its value.
        /// </summary>
        public bool containsKey(object key) => !Util.identical((object)this, ((ILookup)this).valAt(key, (object)this));

        IPersistentCollection IPersistentCollection.cons(object item) => (IPersistentCollection)((IFn)(object)RT.var("clojure.core", "imap-cons")).invoke((object)this, item);

        /// <summary>
        /// RT.get finds pos in players (an index for a vector, a key for a map), and the :combi
        /// keyword then reads that entry. A missing pos gives null, and the keyword applied to null
        /// also gives null.
        /// </summary>
        public object _hand_of(object pos) => ((IFn)(object)CombiKey).invoke((object)RT.get(this.players, pos));

        /// <summary>
        /// Returns a lookup thunk bound to this record's class for each of the seven fixed
        /// keywords, using the same bucket scheme as valAt. Any other keyword gets null.
        /// </summary>
        public ILookupThunk getLookupThunk(Keyword key)
        {
            // The captured class lets each thunk reject targets of another type when it is later
            // called.
            object type = ((IFn)(object)ClassVar.getRawRoot()).invoke((object)this);
            object keyObject = key;

            // This switch and the one in valAt must stay in sync with the set of fixed keywords.
            switch (Util.hasheq(keyObject) >> 22 & 7) {
                case 0:
                    if (keyObject == (object)OnTurnKey)
                        return (ILookupThunk)new OnTurnLookupThunk(type);
                    break;
                case 1:
                    if (keyObject == (object)MoveCountKey)
                        return (ILookupThunk)new ba(type);
                    break;
                case 2:
                    if (keyObject == (object)OnTableKey)
                        return (ILookupThunk)new bb(type);
                    break;
                case 3:
                    if (keyObject == (object)PlayersKey)
                        return (ILookupThunk)new bc(type);
                    break;
                case 5:
                    if (keyObject == (object)RulesKey)
                        return (ILookupThunk)new bd(type);
                    break;
                case 6:
                    if (keyObject == (object)NextPosKey)
                        return (ILookupThunk)new be(type);
                    break;
                case 7:
                    if (keyObject == (object)GameOverKey)
                        return (ILookupThunk)new bf(type);
                    break;
            }

            return (ILookupThunk)null;
        }

        /// <summary>
        /// Same sentinel approach as containsKey: the result is null only when the key is absent,
        /// so a fixed field holding null still yields an entry.
        /// </summary>
        public IMapEntry entryAt(object key)
        {
            object value = ((ILookup)this).valAt(key, (object)this);
            return (IMapEntry)(Util.identical((object)this, value) ? (object)null : MapEntry.create(key, value));
        }

        public void Remove(object key) => throw new NotSupportedException();

        public bool IsReadOnly => true;

        public bool Contains(object key) => ((Associative)this).containsKey(key);

        public int Count => ((IPersistentMap)this).count();

        /// <summary>
        /// Throws "Key already present" for any present key, which includes all seven fixed keys
        /// whatever their value. Otherwise it calls the instance method assoc through the
        /// per-thread call site, which adds the key to __extmap.
        /// </summary>
        public IPersistentMap assocEx(object key, object value)
        {
            object result;
            if (!((Associative)this).containsKey(key))
            {
                // Created on first use in each thread, because ThreadStatic storage starts empty
                // there.
                if ((object)AssocCallSite == null)
                    AssocCallSite = new Magic.CallsiteInstanceMethod02("assoc");
                result = AssocCallSite.Invoke((object)this, key, value);
            }
            else
                throw new Exception("Key already present");
            return (IPersistentMap)result;
        }

        /// <summary>
        /// The seven fixed slots always count, plus the __extmap entries. RT.count of null is 0.
        /// Example: a record with {:x 1} in __extmap counts 8.
        /// </summary>
        int IPersistentMap.count() => (int)((long)(7 + RT.count(this.__extmap)) + 0L);

        public object valAt(object key) => ((ILookup)this).valAt(key, (object)null);

        /// <summary>
        /// Caches APersistentMap.mapHash in __hash. Using the plain map hash keeps GetHashCode
        /// consistent with Equals, which also treats the record as a plain map.
        /// </summary>
        public override int GetHashCode()
        {
            int cached = this.__hash;
            int result;
            if (!Numbers.isZero((long)cached))
            {
                result = cached;
            }
            else
            {
                int computed = APersistentMap.mapHash((IPersistentMap)this);
                this.__hash = computed;
                result = computed;
            }
            return result;
        }

        /// <summary>
        /// The same reference is true at once, and a different class, including any plain map,
        /// gives false. Otherwise the fields are compared with clojure.core/= in basis order,
        /// stopping at the first mismatch, and __extmap is compared last. Metadata is never
        /// compared.
        /// </summary>
        public bool equiv(object other)
        {
            bool same = Util.identical((object)this, other);
            object result;
            if (!same)
            {
                if (!Util.identical((object)((IFn)(object)ClassVar.getRawRoot()).invoke((object)this), (object)((IFn)(object)ClassVar.getRawRoot()).invoke(other)))
                {
                    result = (object)null;
                }
                else
                {
                    BTGameState state = (BTGameState)other;
                    object playersEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.players, state.players);
                    // Clojure truthiness: false and null are falsy and any other value is true. A
                    // falsy result is kept as the answer.
                    if (!(playersEqual is bool ? (bool)playersEqual : playersEqual != null))
                    {
                        result = playersEqual;
                    }
                    else
                    {
                        object onTableEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.OnTable, state.OnTable);
                        if (!(onTableEqual is bool ? (bool)onTableEqual : onTableEqual != null))
                        {
                            result = onTableEqual;
                        }
                        else
                        {
                            object onTurnEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.OnTurn, state.OnTurn);
                            if (!(onTurnEqual is bool ? (bool)onTurnEqual : onTurnEqual != null))
                            {
                                result = onTurnEqual;
                            }
                            else
                            {
                                object nextPosEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.NextPos, state.NextPos);
                                if (!(nextPosEqual is bool ? (bool)nextPosEqual : nextPosEqual != null))
                                {
                                    result = nextPosEqual;
                                }
                                else
                                {
                                    object moveCountEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.MoveCount, state.MoveCount);
                                    if (!(moveCountEqual is bool ? (bool)moveCountEqual : moveCountEqual != null))
                                    {
                                        result = moveCountEqual;
                                    }
                                    else
                                    {
                                        object gameOverEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.GameOver, state.GameOver);
                                        if (!(gameOverEqual is bool ? (bool)gameOverEqual : gameOverEqual != null))
                                        {
                                            result = gameOverEqual;
                                        }
                                        else
                                        {
                                            object rulesEqual = ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.rules, state.rules);
                                            // The extra-key maps are compared only once rules
                                            // match. Two null __extmap values compare equal.
                                            result = (rulesEqual is bool ? (bool)rulesEqual : rulesEqual != null) ? ((IFn)(object)EqualsVar.getRawRoot()).invoke(this.__extmap, state.__extmap) : rulesEqual;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                result = same ? (object)true : (object)false;
            }
            // RT.booleanCast turns the null from a class mismatch into false.
            return RT.booleanCast(result);
        }

        public object _on_turn() => (object)this.OnTurn;

        /// <summary>
        /// XORs mapHasheq with a fixed constant, so the record's hasheq differs from that of a
        /// plain map with the same entries, in line with equiv rejecting other classes. The result
        /// is cached in __hasheq, where zero means not computed.
        /// </summary>
        public int hasheq()
        {
            int cached = this.__hasheq;
            int result;
            if (!Numbers.isZero((long)cached))
            {
                result = cached;
            }
            else
            {
                int computed = (int)Numbers.xor(1388430086L, (long)APersistentMap.mapHasheq((IPersistentMap)this));
                this.__hasheq = computed;
                result = computed;
            }
            return result;
        }

        /// <summary>
        /// Must agree with the other two count implementations.
        /// </summary>
        int IPersistentCollection.count() => (int)((long)(7 + RT.count(this.__extmap)) + 0L);

        /// <summary>
        /// Tests the key against each fixed keyword with identical? in basis order. A match builds
        /// a new record with only that slot replaced, and any other key is assoc'ed into __extmap,
        /// where clojure.core/assoc on null makes a new map. Metadata carries over, and the
        /// nine-argument constructor resets both cached hashes. Example: assoc :move-cnt 3 replaces
        /// MoveCount only, while assoc :x 1 keeps every field and adds :x to __extmap.
        /// </summary>
        Associative Associative.assoc(object key, object value)
        {
            object identicalFn = IdenticalVar.getRawRoot();
            object isPlayers = ((IFn)identicalFn).invoke((object)PlayersKey, key);
            BTGameState result;
            if (!(isPlayers is bool ? (bool)isPlayers : isPlayers != null))
            {
                object isOnTable = ((IFn)identicalFn).invoke((object)OnTableKey, key);
                if (!(isOnTable is bool ? (bool)isOnTable : isOnTable != null))
                {
                    object isOnTurn = ((IFn)identicalFn).invoke((object)OnTurnKey, key);
                    if (!(isOnTurn is bool ? (bool)isOnTurn : isOnTurn != null))
                    {
                        object isNextPos = ((IFn)identicalFn).invoke((object)NextPosKey, key);
                        if (!(isNextPos is bool ? (bool)isNextPos : isNextPos != null))
                        {
                            object isMoveCount = ((IFn)identicalFn).invoke((object)MoveCountKey, key);
                            if (!(isMoveCount is bool ? (bool)isMoveCount : isMoveCount != null))
                            {
                                object isGameOver = ((IFn)identicalFn).invoke((object)GameOverKey, key);
                                if (!(isGameOver is bool ? (bool)isGameOver : isGameOver != null))
                                {
                                    object isRules = ((IFn)identicalFn).invoke((object)RulesKey, key);
                                    // Reached only when the key matched none of the first six. A
                                    // :rules match replaces rules, and anything else goes into
                                    // __extmap.
                                    result = !(isRules is bool ? (bool)isRules : isRules != null) ? new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, (object)((IFn)(object)AssocVar.getRawRoot()).invoke(this.__extmap, key, value)) : new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, value, this.__meta, this.__extmap);
                                }
                                else
                                    result = new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, value, this.rules, this.__meta, this.__extmap);
                            }
                            else
                                result = new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, value, this.GameOver, this.rules, this.__meta, this.__extmap);
                        }
                        else
                            result = new BTGameState(this.players, this.OnTable, this.OnTurn, value, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
                    }
                    else
                        result = new BTGameState(this.players, this.OnTable, value, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
                }
                else
                    result = new BTGameState(this.players, value, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
            }
            else
                result = new BTGameState(value, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
            return (Associative)result;
        }

        /// <summary>
        /// Same count as IPersistentMap.count and IPersistentCollection.count.
        /// </summary>
        int Counted.count() => (int)((long)(7 + RT.count(this.__extmap)) + 0L);

        /// <summary>
        /// Same key dispatch as Associative.assoc. The two must stay in step, since a caller
        /// reaches one or the other depending on the interface type it holds.
        /// </summary>
        IPersistentMap IPersistentMap.assoc(object key, object value)
        {
            object identicalFn = IdenticalVar.getRawRoot();
            object isPlayers = ((IFn)identicalFn).invoke((object)PlayersKey, key);
            BTGameState result;
            if (!(isPlayers is bool ? (bool)isPlayers : isPlayers != null))
            {
                object isOnTable = ((IFn)identicalFn).invoke((object)OnTableKey, key);
                if (!(isOnTable is bool ? (bool)isOnTable : isOnTable != null))
                {
                    object isOnTurn = ((IFn)identicalFn).invoke((object)OnTurnKey, key);
                    if (!(isOnTurn is bool ? (bool)isOnTurn : isOnTurn != null))
                    {
                        object isNextPos = ((IFn)identicalFn).invoke((object)NextPosKey, key);
                        if (!(isNextPos is bool ? (bool)isNextPos : isNextPos != null))
                        {
                            object isMoveCount = ((IFn)identicalFn).invoke((object)MoveCountKey, key);
                            if (!(isMoveCount is bool ? (bool)isMoveCount : isMoveCount != null))
                            {
                                object isGameOver = ((IFn)identicalFn).invoke((object)GameOverKey, key);
                                if (!(isGameOver is bool ? (bool)isGameOver : isGameOver != null))
                                {
                                    object isRules = ((IFn)identicalFn).invoke((object)RulesKey, key);
                                    result = !(isRules is bool ? (bool)isRules : isRules != null) ? new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, (object)((IFn)(object)AssocVar.getRawRoot()).invoke(this.__extmap, key, value)) : new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, value, this.__meta, this.__extmap);
                                }
                                else
                                    result = new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, value, this.rules, this.__meta, this.__extmap);
                            }
                            else
                                result = new BTGameState(this.players, this.OnTable, this.OnTurn, this.NextPos, value, this.GameOver, this.rules, this.__meta, this.__extmap);
                        }
                        else
                            result = new BTGameState(this.players, this.OnTable, this.OnTurn, value, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
                    }
                    else
                        result = new BTGameState(this.players, this.OnTable, value, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
                }
                else
                    result = new BTGameState(this.players, value, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
            }
            else
                result = new BTGameState(value, this.OnTable, this.OnTurn, this.NextPos, this.MoveCount, this.GameOver, this.rules, this.__meta, this.__extmap);
            return (IPersistentMap)result;
        }

        /// <summary>
        /// Walks the entries through the record's own IDictionary view, so it sees the same keys as
        /// enumeration and seq.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator() => (IDictionaryEnumerator)new clojure.lang.Runtime.ImmutableDictionaryEnumerator((IDictionary)this);

        /// <summary>
        /// Clear, Add, Remove and the indexer setter all throw, because the record is changed only
        /// by building new instances.
        /// </summary>
        public void Clear() => throw new NotSupportedException();

        public bool IsSynchronized => true;

        /// <summary>
        /// Copying out to an array is not supported and always throws.
        /// </summary>
        public void CopyTo(Array array, int index) => throw new InvalidOperationException();

        /// <summary>
        /// Values are collected into a new set, so equal values in different fields appear once and
        /// Values can hold fewer items than Count.
        /// </summary>
        public ICollection Values => (ICollection)((IFn)(object)SetVar.getRawRoot()).invoke((object)((IFn)(object)ValsVar.getRawRoot()).invoke((object)this));
    }
}
