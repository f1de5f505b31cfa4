/*
 * Loads the Clojure namespaces the Big Two API depends on, defines BTGame as a record-style
 * persistent map, and registers a :big-two method on the setup-game multimethod. BTGame has two
 * fixed keys, :state and :properties, and an extension map for any other keys; most of its
 * game-protocol methods just pass state to the function of the same name in norsavel.big-two.
 * GameSetupFunction turns the options into a map, builds the starting state from its :rules entry,
 * and hands both to bt-game. Vars are looked up once in static constructors, and their roots are
 * read again on every call.
 */
using Magic;
using System;
using System.Collections;
using clojure.lang;
using clojure.core.protocols;
using RT = clojure.lang.RT;

public static class ApiInitializer {
    /// <summary>
    /// Runs the expression classes in a fixed order: b.integrated_client_expr_27 first, then
    /// a.big_two_api_expr_1, 2 and 3. The last of these registers the setup-game method.
    /// </summary>
    public static void Initialize() {
        global::b.integrated_client_expr_27.eval();
        global::a.big_two_api_expr_1.eval();
        global::a.big_two_api_expr_2.eval();
        global::a.big_two_api_expr_3.eval();
    }
}
/// <summary>
/// A zero-argument function that sets up the namespace's referrals and requires.
/// </summary>
public class NamespaceLoader : AFunction {
    internal static Var RequireVar;
    internal static Var ReferVar;
    static NamespaceLoader() {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }
    public NamespaceLoader() {}
    public override object invoke() {
        // Pushes an empty binding frame so the refer and require calls run with their own thread
        // bindings. The finally block pops the frame even if a require throws, so the frame never
        // leaks onto the thread.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try {
            ((IFn) ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Aliases clojure.walk as walk, the game protocols as game, and norsavel.big-two as
            // big-two. It refers only datafy from the utils namespace. It returns whatever require
            // returns.
            return ((IFn) RequireVar.getRawRoot()).invoke(
                RT.vector(Symbol.intern(null, "clojure.walk"), Keyword.intern(null, "as"), Symbol.intern(null, "walk")),
                RT.vector(Symbol.intern(null, "norsavel.game-protocols.game"), Keyword.intern(null, "as"), Symbol.intern(null, "game")),
                RT.vector(Symbol.intern(null, "norsavel.big-two"), Keyword.intern(null, "as"), Symbol.intern(null, "big-two")),
                RT.vector(Symbol.intern(null, "norsavel.big-two.utils"), Keyword.intern(null, "refer"), RT.vector(Symbol.intern(null, "datafy"))));
        } finally {
            Var.popThreadBindings();
        }
    }

    public override bool HasArity(int n) {
        switch (n) {
        case 0:
            return true;
        default:
            return false;
        }
    }
}
/// <summary>
/// A zero-argument function that adds the namespace symbol to the loaded-libs set.
/// </summary>
public class RefUpdater : AFunction {
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;
    static RefUpdater() {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }
    public RefUpdater() {}
    /// <summary>
    /// Records norsavel.big-two-api in *loaded-libs*; runs inside a transaction.
    /// </summary>
    public override object invoke() {
        // Dereferences the *loaded-libs* var to get its ref, then commutes conj onto it with the
        // namespace symbol. Because it is a set, adding the symbol a second time leaves it
        // unchanged.
        return ((IFn) CommuteVar.getRawRoot()).invoke(((IFn) DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern(null, "norsavel.big-two-api"));
    }

    public override bool HasArity(int n) {
        switch (n) {
        case 0:
            return true;
        default:
            return false;
        }
    }
}
namespace norsavel.big_two_api {
    public partial class BTGame : Associative, IObj, IPersistentMap, global::clojure.lang.ILookup, IPersistentCollection, IDictionary, Datafiable, global::norsavel.game_protocols.game.Game, IRecord, IHashEq, IKeywordLookup, Counted {
        /// <summary>
        /// The game state. Each game-protocol method passes it as the first argument to its big-two
        /// function.
        /// </summary>
        public readonly object state;
        public readonly object properties;
        public readonly object __meta;
        /// <summary>
        /// Holds every key other than :state and :properties, or null when there are none, because
        /// create stores the result of RT.seqOrElse.
        /// </summary>
        public readonly object __extmap;
        /// <summary>
        /// Caches the result of GetHashCode; zero means not yet computed, so a hash that really is
        /// zero is computed again on every call.
        /// </summary>
        public int __hash;
        /// <summary>
        /// Caches the result of hasheq, using the same rule that zero means not yet computed.
        /// </summary>
        public int __hasheq;

        internal static Keyword PropertiesKeyword;
        internal static Keyword CtorKeyword;
        internal static Keyword PosKeyword;
        internal static Keyword StateKeyword;
        internal static Keyword FinalKeyword;
        internal static Keyword RecordsKeyword;
        internal static Keyword RoundsKeyword;
        internal static Var NotEmptyVar;
        internal static Var ConcatVar;
        internal static Var OrderByStrengthVar;
        internal static Var IntoVar;
        internal static Var OnTurnVar;
        internal static Var PossibleMovesVar;
        internal static Var CombiTypeVar;
        internal static Var SummaryVar;
        internal static Var NextPosVar;
        internal static Var ClassVar;
        internal static Var RobotMoveVar;
        internal static Var HideOthersHandCardsVar;
        internal static Var ContainsVar;
        internal static Var CardsVar;
        internal static Var RobotPlayVar;
        internal static Var AssocVar;
        internal static Var OnTurnMovesVar;
        internal static Var IntVar;
        internal static Var MovesFromVar;
        internal static Var AdvanceVar;
        internal static Var WithMetaVar;
        internal static Var NotVar;
        internal static Var WinnerVar;
        internal static Var KeysVar;
        internal static Var PossiblePlaysVar;
        internal static Var ValsVar;
        internal static Var SetVar;
        internal static Var SeqVar;
        internal static Var EqualsVar;
        internal static Var PlaysFromVar;
        internal static Var OnTableVar;
        internal static Var CountVar;
        internal static Var ScoreVar;
        internal static Var NextActVar;
        internal static Var PostwalkVar;
        internal static Var IdenticalVar;
        internal static Var PlusVar;
        internal static Var DatafyVar;
        internal static Var StrVar;
        internal static Var BTGameCtorVar;
        internal static Var HandOfVar;
        internal static Var MergeVar;
        internal static Var GameOverVar;
        internal static Var DissocVar;
        internal static Var PlayerCountVar;

        /// <summary>
        /// ThreadStatic fields start out null on each thread, so assocEx builds this call site
        /// lazily, once per thread.
        /// </summary>
        [ThreadStatic]
        internal static CallsiteInstanceMethod02 AssocCallSite;

        /// <summary>
        /// Interns the two field keywords and resolves every Var once. Methods then call getRawRoot
        /// at call time, so a redefined function is picked up without reloading this class.
        /// </summary>
        static BTGame() {
            PropertiesKeyword = Keyword.intern(null, "properties");
            CtorKeyword = Keyword.intern(null, "ctor");
            PosKeyword = Keyword.intern(null, "pos");
            StateKeyword = Keyword.intern(null, "state");
            FinalKeyword = Keyword.intern(null, "final");
            RecordsKeyword = Keyword.intern(null, "records");
            RoundsKeyword = Keyword.intern(null, "rounds");
            NotEmptyVar = RT.var("clojure.core", "not-empty");
            ConcatVar = RT.var("clojure.core", "concat");
            OrderByStrengthVar = RT.var("norsavel.big-two", "order-by-strength");
            IntoVar = RT.var("clojure.core", "into");
            OnTurnVar = RT.var("norsavel.big-two", "on-turn");
            PossibleMovesVar = RT.var("norsavel.big-two", "possible-moves");
            CombiTypeVar = RT.var("norsavel.big-two", "combi-type");
            SummaryVar = RT.var("norsavel.big-two", "summary");
            NextPosVar = RT.var("norsavel.big-two", "next-pos");
            ClassVar = RT.var("clojure.core", "class");
            RobotMoveVar = RT.var("norsavel.big-two", "robot-move");
            HideOthersHandCardsVar = RT.var("norsavel.big-two", "hide-others-hand-cards");
            ContainsVar = RT.var("clojure.core", "contains?");
            CardsVar = RT.var("norsavel.big-two", "cards");
            RobotPlayVar = RT.var("norsavel.big-two", "robot-play");
            AssocVar = RT.var("clojure.core", "assoc");
            OnTurnMovesVar = RT.var("norsavel.big-two", "on-turn-moves");
            IntVar = RT.var("clojure.core", "int");
            MovesFromVar = RT.var("norsavel.big-two", "moves-from");
            AdvanceVar = RT.var("norsavel.big-two", "advance");
            WithMetaVar = RT.var("clojure.core", "with-meta");
            NotVar = RT.var("clojure.core", "not");
            WinnerVar = RT.var("norsavel.big-two", "winner");
            KeysVar = RT.var("clojure.core", "keys");
            PossiblePlaysVar = RT.var("norsavel.big-two", "possible-plays");
            ValsVar = RT.var("clojure.core", "vals");
            SetVar = RT.var("clojure.core", "set");
            SeqVar = RT.var("clojure.core", "seq");
            EqualsVar = RT.var("clojure.core", "=");
            PlaysFromVar = RT.var("norsavel.big-two", "plays-from");
            OnTableVar = RT.var("norsavel.big-two", "on-table");
            CountVar = RT.var("clojure.core", "count");
            ScoreVar = RT.var("norsavel.big-two", "score");
            NextActVar = RT.var("norsavel.big-two", "next-act");
            PostwalkVar = RT.var("clojure.walk", "postwalk");
            IdenticalVar = RT.var("clojure.core", "identical?");
            PlusVar = RT.var("clojure.core", "+");
            DatafyVar = RT.var("norsavel.big-two.utils", "datafy");
            StrVar = RT.var("clojure.core", "str");
            BTGameCtorVar = RT.var("norsavel.big-two-api", "->BTGame");
            HandOfVar = RT.var("norsavel.big-two", "hand-of");
            MergeVar = RT.var("clojure.core", "merge");
            GameOverVar = RT.var("norsavel.big-two", "game-over?");
            DissocVar = RT.var("clojure.core", "dissoc");
            PlayerCountVar = RT.var("norsavel.big-two", "player-count");
        }

        public BTGame(object __state, object __properties, object __meta, object __extmap, int __hash, int __hasheq) {
            state = __state;
            properties = __properties;
            this.__meta = __meta;
            this.__extmap = __extmap;
            this.__hash = __hash;
            this.__hasheq = __hasheq;
        }
        /// <summary>
        /// Creating a record with zero hashes means a changed copy never reuses the cached hashes
        /// of the record it came from.
        /// </summary>
        public BTGame(object __state, object __properties, object __meta, object __extmap) : this(__state, __properties, __meta, __extmap, 0, 0) { }
        public BTGame(object __state, object __properties) : this(__state, __properties, null, null, 0, 0) { }

        /// <summary>
        /// Takes :state and :properties out of the map and stores everything left over as the
        /// extension map. For example, {:state s :properties p :x 1} gives state s, properties p
        /// and extmap {:x 1}. A map with only those two keys gives a null extmap, and a missing key
        /// gives a null field.
        /// </summary>
        public static BTGame create(IPersistentMap __extmap) {
            Keyword keyword = Keyword.intern(null, "state");
            object __state = __extmap.valAt(keyword);
            __extmap = (IPersistentMap) __extmap.without(keyword);
            keyword = Keyword.intern(null, "properties");
            object __properties = __extmap.valAt(keyword);
            __extmap = (IPersistentMap) __extmap.without(keyword);
            return new BTGame(__state, __properties, null, RT.seqOrElse(__extmap), 0, 0);
        }

        public object this[object __key] {
            get { return valAt(__key); }
            // The record cannot be changed, so setting through the indexer always throws.
            set { throw new NotSupportedException(); }
        }

        IPersistentMap IPersistentMap.cons(object entry) {
            // Looks up imap-cons at call time and lets it handle adding the entry, so each entry
            // comes back through this type's assoc.
            return (IPersistentMap) ((IFn) RT.var("clojure.core", "imap-cons")).invoke(this, entry);
        }

        public object _possible_moves(object trials1) {
            return ((IFn) PossibleMovesVar.getRawRoot()).invoke(state, trials1);
        }

        public IPersistentCollection empty() {
            // A record cannot be emptied because its two field keys always exist.
            throw new InvalidOperationException((string) ((IFn) StrVar.getRawRoot()).invoke("Can't create empty: ", "norsavel.big_two_api.BTGame"));
        }

        public object _robot_move(object robot_fn, object combi_type1) {
            // Passes the state and robot_fn to robot-move, with null as the third argument.
            return ((IFn) RobotMoveVar.getRawRoot()).invoke(state, robot_fn, null);
        }

        public IPersistentMap meta() {
            return (IPersistentMap) __meta;
        }

        public object _properties() {
            return properties;
        }

        public object _order_by_strength(object ps) {
            return ((IFn) OrderByStrengthVar.getRawRoot()).invoke(state, ps);
        }

        public bool IsFixedSize {
            get { return true; }
        }

        public void Add(object key, object val) {
            throw new NotSupportedException();
        }

        public object SyncRoot {
            get { return this; }
        }

        public IObj withMeta(IPersistentMap __meta) {
            // Keeps both cached hashes because the hashing never reads metadata.
            return new BTGame(state, properties, __meta, __extmap, __hash, __hasheq);
        }

        public ICollection Keys {
            // Builds a Clojure set from the record's keys and returns it as an ICollection.
            get => (ICollection) ((IFn) SetVar.getRawRoot()).invoke((object) ((IFn) KeysVar.getRawRoot()).invoke((object) this));
        }

        public object _hand_of(object ps) {
            return ((IFn) HandOfVar.getRawRoot()).invoke(state, ps);
        }

        /// <summary>
        /// Finds the two field keywords without a full comparison, and sends any other key to the
        /// extension map.
        /// </summary>
        public object valAt(object k, object notFound) {
            object key = k;

            // The low bit of the key's hasheq picks a branch, and each branch checks for one field
            // keyword. Keywords are interned, so reference equality is enough. A key that fails
            // its branch check falls through to the extension map.
            int code = Util.hasheq(key) & 1;
            switch (code) {
            case 0:
                if (object.ReferenceEquals(key, PropertiesKeyword)) {
                    return properties;
                }

                break;
            case 1:
                if (object.ReferenceEquals(key, StateKeyword)) {
                    return state;
                }

                break;
            }

            // RT.get returns notFound both when __extmap is null and when the key is absent.
            return RT.get(__extmap, k, notFound);
        }

        public object _possible_plays(object trials1) {
            return ((IFn) PossiblePlaysVar.getRawRoot()).invoke(state, trials1);
        }

        public override bool Equals(object other) {
            // Equals compares as a map only, so a plain map with the same entries can be equal to
            // this record.
            return APersistentMap.mapEquals(this, other);
        }

        public bool containsKey(object k) {
            // Uses the record itself as the not-found sentinel, so a key stored with a null value
            // still counts as present. :state and :properties are always present, even when their
            // fields are null.
            return !Util.identical(this, valAt(k, this));
        }

        IPersistentCollection IPersistentCollection.cons(object entry) {
            return (IPersistentCollection) ((IFn) RT.var("clojure.core", "imap-cons")).invoke(this, entry);
        }

        public object _on_table() {
            return ((IFn) OnTableVar.getRawRoot()).invoke(state);
        }

        public object _next_act() {
            return ((IFn) NextActVar.getRawRoot()).invoke(state);
        }

        /// <summary>
        /// Gives callers a cached fast path for :state and :properties that is tied to this
        /// record's class. Any other keyword gets null, which sends it through normal lookup.
        /// </summary>
        public ILookupThunk getLookupThunk(Keyword k) {
            // Captures the class now so each thunk can check later that its target has the same
            // type.
            var gclass = ((IFn) ClassVar.getRawRoot()).invoke(this);
            object key = k;

            int code = Util.hasheq(key) & 1;
            switch (code) {
            case 0:
                if (object.ReferenceEquals(key, PropertiesKeyword)) {
                    return new PropertiesLookupThunk(gclass);
                }

                break;
            case 1:
                if (object.ReferenceEquals(key, StateKeyword)) {
                    return new StateLookupThunk(gclass);
                }

                break;
            }

            return null;
        }

        public object _player_count() {
            return ((IFn) PlayerCountVar.getRawRoot()).invoke(state);
        }

        public object _end_QMARK_() {
            // Asks game-over? about the state. _sub_game_end_QMARK_ makes the same call.
            return ((IFn) GameOverVar.getRawRoot()).invoke(state);
        }

        public IMapEntry entryAt(object k) {
            // Uses the same sentinel as containsKey, so a key present with a null value still
            // gives an entry holding null.
            object __val = valAt(k, this);
            return Util.identical(this, __val) ? null : MapEntry.create(k, __val);
        }

        public void Remove(object key) {
            throw new NotSupportedException();
        }

        public object _cards(object pos) {
            return ((IFn) CardsVar.getRawRoot()).invoke(state, pos);
        }

        public bool IsReadOnly {
            get { return true; }
        }

        public object _plays_from(object ps) {
            return ((IFn) PlaysFromVar.getRawRoot()).invoke(state, ps);
        }

        public bool Contains(object k) {
            // Goes through Associative.containsKey, so the rules about fields and null values
            // apply here too.
            return ((Associative) this).containsKey(k);
        }

        public int Count {
            get { return ((IPersistentMap) this).count(); }
        }

        public object _on_turn_moves() {
            return ((IFn) OnTurnMovesVar.getRawRoot()).invoke(state);
        }

        /// <summary>
        /// Adds a key only if it is absent. Because :state and :properties always count as present,
        /// assocEx with either of them always throws.
        /// </summary>
        public IPersistentMap assocEx(object k, object val) {
            if (!((Associative) this).containsKey(k)) {
                if (AssocCallSite == null) {
                    AssocCallSite = new CallsiteInstanceMethod02("assoc");
                }

                // The assoc call site is run against this record, and the result is cast to a
                // persistent map.
                return (IPersistentMap) AssocCallSite.Invoke(this, k, val);
            } else {
                throw new Exception("Key already present");
            }
        }

        int IPersistentMap.count() {
            // The two fields always count, plus the extension entries; RT.count of a null extmap
            // is 0. For example, extmap {:x 1} gives 3.
            return 2 + RT.count(__extmap);
        }

        public object _hide_others_hand_cards(object ps) {
            // Hides the other players' cards through the big-two function, then wraps the new
            // state in a fresh BTGame through ->BTGame. It keeps the same properties but drops the
            // metadata and extension map.
            return ((IFn) BTGameCtorVar.deref()).invoke(((IFn) global::norsavel.big_two_api.BTGame.HideOthersHandCardsVar.getRawRoot()).invoke(state, ps), properties);
        }

        public object valAt(object k) {
            return valAt(k, null);
        }

        /// <summary>
        /// Computes the map hash on first use and stores it in the field. Later calls return the
        /// stored value while it is not zero.
        /// </summary>
        public override int GetHashCode() {
            int __hash = this.__hash;
            if (!Numbers.isZero(__hash)) {
                return __hash;
            }

            __hash = APersistentMap.mapHash(this);
            this.__hash = __hash;
            return __hash;
        }

        /// <summary>
        /// Compares the classes first, then state, properties and extension map in that order with
        /// =, and stops at the first mismatch. Metadata is not compared, and a plain map with the
        /// same entries is never equivalent.
        /// </summary>
        public bool equiv(object other) {
            if (Util.identical(this, other)) {
                return true;
            }

            if (!Util.identical(((IFn) ClassVar.getRawRoot()).invoke(this), ((IFn) ClassVar.getRawRoot()).invoke(other))) {
                return false;
            }

            // The cast is safe at this point because the class check above already passed.
            global::norsavel.big_two_api.BTGame that = (global::norsavel.big_two_api.BTGame) other;
            object result = ((IFn) EqualsVar.getRawRoot()).invoke(state, that.state);
            if (!RT.booleanCast(result)) {
                return RT.booleanCast(result);
            }

            result = ((IFn) EqualsVar.getRawRoot()).invoke(properties, that.properties);
            if (!RT.booleanCast(result)) {
                return RT.booleanCast(result);
            }

            return RT.booleanCast(((IFn) EqualsVar.getRawRoot()).invoke(__extmap, that.__extmap));
        }

        public object _next_pos() {
            return ((IFn) NextPosVar.getRawRoot()).invoke(state);
        }

        public object _score() {
            return ((IFn) ScoreVar.getRawRoot()).invoke(state);
        }

        public int hasheq() {
            int hash = __hasheq;
            if (!Numbers.isZero(hash)) {
                return hash;
            }

            // Combines a fixed constant with the map's hasheq by XOR. It then stores the result
            // and returns it in one step.
            hash = (int) Numbers.xor(1533548539, APersistentMap.mapHasheq(this));
            return __hasheq = hash;
        }

        int IPersistentCollection.count() {
            return 2 + RT.count(__extmap);
        }

        public object _combi_type(object cards) {
            return ((IFn) CombiTypeVar.getRawRoot()).invoke(state, cards);
        }

        /// <summary>
        /// Uses identical? to find the field keywords. :state replaces state, :properties replaces
        /// properties, and any other key is added to the extension map. The copy keeps the
        /// metadata, but its hash caches start at zero.
        /// </summary>
        Associative Associative.assoc(object key, object val) {
            IFn identical = (IFn) IdenticalVar.getRawRoot();
            object isMatch = identical.invoke(StateKeyword, key);
            if (!RT.booleanCast(isMatch)) {
                isMatch = identical.invoke(PropertiesKeyword, key);
                if (RT.booleanCast(isMatch)) {
                    return new BTGame(state, val, __meta, __extmap);
                }

                // clojure.core/assoc on a null extmap gives a new one-entry map. For example,
                // assoc :x 1 onto a record with no extras gives extmap {:x 1} and a count of 3.
                return new BTGame(state, properties, __meta, ((IFn) AssocVar.getRawRoot()).invoke(__extmap, key, val));
            }

            return new BTGame(val, properties, __meta, __extmap);
        }

        int Counted.count() {
            return 2 + RT.count(__extmap);
        }

        public object _sub_game_end_QMARK_() {
            return ((IFn) GameOverVar.getRawRoot()).invoke(state);
        }

        public object _moves_from(object ps) {
            return ((IFn) MovesFromVar.getRawRoot()).invoke(state, ps);
        }

        /// <summary>
        /// Does the same as Associative.assoc, but returns the result typed as IPersistentMap.
        /// </summary>
        IPersistentMap IPersistentMap.assoc(object key, object val) {
            IFn identical = (IFn) IdenticalVar.getRawRoot();
            object isMatch = identical.invoke(StateKeyword, key);
            if (!RT.booleanCast(isMatch)) {
                isMatch = identical.invoke(PropertiesKeyword, key);
                if (RT.booleanCast(isMatch)) {
                    return new BTGame(state, val, __meta, __extmap);
                }

                return new BTGame(state, properties, __meta, ((IFn) AssocVar.getRawRoot()).invoke(__extmap, key, val));
            }

            return new BTGame(val, properties, __meta, __extmap);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator() {
            return new global::clojure.lang.Runtime.ImmutableDictionaryEnumerator(this);
        }

        public void Clear() {
            throw new NotSupportedException();
        }

        public object _on_turn() {
            return ((IFn) OnTurnVar.getRawRoot()).invoke(state);
        }

        public bool IsSynchronized {
            // Reports true because the record's fields never change after it is built.
            get { return true; }
        }

        public void CopyTo(Array array, int index) {
            throw new InvalidOperationException();
        }

        public ICollection Values {
            // The values are gathered into a set, so equal values collapse. For example, if state
            // and properties are equal and there are no extras, the collection holds one element.
            get => (ICollection) ((IFn) SetVar.getRawRoot()).invoke((object) ((IFn) ValsVar.getRawRoot()).invoke((object) this));
        }
    }
}
/// <summary>
/// A lookup thunk for :properties that is tied to the class it was created for.
/// </summary>
public sealed class PropertiesLookupThunk : IObj, ILookupThunk {
    private readonly object gclass;
    private readonly IPersistentMap meta_;

    public PropertiesLookupThunk(object gclass) {
        this.gclass = gclass;
    }

    public PropertiesLookupThunk(IPersistentMap meta, object gclass) : this(gclass) {
        meta_ = meta;
    }

    public object get(object target) {
        var sameClass = Util.identical(((IFn) global::norsavel.big_two_api.BTGame.ClassVar.getRawRoot()).invoke(target), gclass);
        // For a target of a different class it returns the thunk itself, which ILookupThunk
        // callers treat as a miss, so they look the key up again.
        return sameClass ? ((global::norsavel.big_two_api.BTGame) target).properties : this;
    }

    public IObj withMeta(IPersistentMap meta) {
        return new PropertiesLookupThunk(meta, this.gclass);
    }

    public IPersistentMap meta() {
        return this.meta_;
    }
}
/// <summary>
/// A lookup thunk for :state that works the same way as PropertiesLookupThunk.
/// </summary>
public sealed class StateLookupThunk : IObj, ILookupThunk {
    private readonly object gclass;
    private readonly IPersistentMap meta_;

    public StateLookupThunk(object gclass) {
        this.gclass = gclass;
    }

    public StateLookupThunk(IPersistentMap meta, object gclass) : this(gclass) {
        meta_ = meta;
    }

    public object get(object target) {
        var sameClass = Util.identical(((IFn) global::norsavel.big_two_api.BTGame.ClassVar.getRawRoot()).invoke(target), gclass);
        return sameClass ? ((global::norsavel.big_two_api.BTGame) target).state : this;
    }

    public IObj withMeta(IPersistentMap meta) {
        return new StateLookupThunk(meta, this.gclass);
    }

    public IPersistentMap meta() {
        return this.meta_;
    }
}
/// <summary>
/// The typed two-argument constructor function. It builds a record with no metadata, no extension
/// map and zero hash caches.
/// </summary>
public class BTGameConstructor : AFunction, Function<global::norsavel.big_two_api.BTGame, object, object> {
    public BTGameConstructor() {}

    public global::norsavel.big_two_api.BTGame invokeTyped(
        object state, 
        object properties) {
        return new global::norsavel.big_two_api.BTGame(state, properties);
    }

    public override object invoke(
        object state, 
        object properties) {
        return invokeTyped(state, properties);
    }

    public override bool HasArity(int n) {
        if (n == 2) {
        return true;
        }
        switch (n) {
        default:
            return false;
        }
    }
}
/// <summary>
/// Builds a record from any map-like value by splitting out the two field keys through create.
/// </summary>
public class BTGameFromMap : AFunction, Function<global::norsavel.big_two_api.BTGame, object> {
    internal static Var IntoVar;
    internal static Var InstanceOfVar;
    static BTGameFromMap() {
        IntoVar = RT.var("clojure.core", "into");
        InstanceOfVar = RT.var("clojure.core", "instance?");
    }
    public BTGameFromMap() {}

    public global::norsavel.big_two_api.BTGame invokeTyped(
        object m) {
        if (!(m is MapEquivalence)) {
            // Input that is not a map, such as a sequence of pairs, is first poured into an empty
            // array map. Any other non-map input fails here or in the cast that follows.
            m = ((IFn) IntoVar.getRawRoot()).invoke(PersistentArrayMap.EMPTY, m);
        }

        return global::norsavel.big_two_api.BTGame.create((IPersistentMap) m);
    }

    public override object invoke(
        object m) {
        return invokeTyped(m);
    }

    public override bool HasArity(int n) {
        if (n == 1) {
        return true;
        }
        switch (n) {
        default:
            return false;
        }
    }
}
/// <summary>
/// Reads the root of the -&gt;BTGame var at every call, so it always delegates to whatever function
/// that var holds at that time.
/// </summary>
public class BTGameCtorFunction : AFunction {
    internal static Var BTGameCtorVar;
    static BTGameCtorFunction() {
        BTGameCtorVar = RT.var("norsavel.big-two-api", "->BTGame");
    }
    public BTGameCtorFunction() {}

    public override object invoke(object state, object properties) {
        return ((IFn) BTGameCtorVar.getRawRoot()).invoke(state, properties);
    }

    public override bool HasArity(int n) {
        if (n == 2) {
        return true;
        }
        switch (n) {
        default:
            return false;
        }
    }
}
public class GameSetupFunction : AFunction {
    internal static Keyword RulesKeyword;
    internal static Var SetupVar;
    internal static Var BtGameVar;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    static GameSetupFunction() {
        RulesKeyword = Keyword.intern(null, "rules");
        SetupVar = RT.var("norsavel.big-two", "setup");
        BtGameVar = RT.var("norsavel.big-two-api", "bt-game");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }
    public GameSetupFunction() {}

    /// <summary>
    /// Takes either an options map or a seq of alternating keys and values. For example, (:rules r
    /// :players 4) becomes {:rules r :players 4} before lookup.
    /// </summary>
    public override object invoke(object options) {
        object map = options;
        var isSeq = ((IFn) SeqPredicateVar.getRawRoot()).invoke(map);
        if (RT.booleanCast(isSeq)) {
            map = PersistentHashMap.create((ISeq) ((IFn) SeqVar.getRawRoot()).invoke((ISeq) map));
        }

        object rules = RT.get(map, RulesKeyword);
        // Builds the initial state from the :rules entry. When :rules is missing, setup receives
        // null.
        var setup = ((IFn) SetupVar.getRawRoot()).invoke(rules);
        // Passes the full options map to bt-game, not only the rules, together with the setup
        // result.
        return ((IFn) BtGameVar.getRawRoot()).invoke(setup, map);
    }

    public override bool HasArity(int n) {
        if (n == 1) {
        return true;
        }
        switch (n) {
        default:
            return false;
        }
    }
}
namespace a {
    /// <summary>
    /// Hooks Big Two into the generic game protocol.
    /// </summary>
    public static class big_two_api_expr_3 {
        public static void eval() {
            ((MultiFn) RT.var("norsavel.game-protocols.game", "setup-game").getRawRoot()).addMethod(Keyword.intern(null, "big-two"), new GameSetupFunction());
        }
    }
}
