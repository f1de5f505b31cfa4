/*
 * Registers the gd card engine with the shared game protocol and converts the :combi-type of moves
 * between keyword form and map form. Bootstrap.Initialize runs the namespace's load steps in a
 * fixed order, and one of them installs SetupGameFn as the :gd method of setup-game. SetupGameFn
 * turns setup options into a GdGame through nornerio.gd/setup. CombiTypeUpdater rewrites the
 * :combi-type of a single value, and MapCombiTypeUpdate applies the same rewrite lazily over a
 * sequence through CombiTypeUpdateFn. Most function classes resolve their Clojure vars once into
 * static fields and read the current root value on every call.
 */
using Magic;

public static class Bootstrap
{
  public static void Initialize()
  {
    // Steps run in the listed order. gd_api_expr_6.Register casts the setup-game root to MultiFn,
    // so that var must already hold a multimethod when Register is reached, or the cast throws.
    a.integrated_client_expr_29.eval();
    a.gd_api_expr_1.eval();
    a.gd_api_expr_2.eval();
    a.gd_api_expr_3.eval();
    a.gd_api_expr_4.eval();
    a.gd_api_expr_5.eval();
    a.gd_api_expr_6.Register();
    a.gd_api_expr_7.eval();
  }
}

/// <summary>
/// Zero-argument function that loads this namespace's dependencies: it refers clojure.core, then
/// requires nornerio.gd as gd and the shared game protocol namespace as game.
/// </summary>
public class RequireAndRefer: clojure.@lang.AFunction
{

  /// <summary>
  /// Both vars are looked up once, when the class is first used; getRawRoot is read at call time,
  /// so a redefinition of require or refer is still honoured.
  /// </summary>
  private static readonly clojure.@lang.Var RequireVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("require")));
  private static readonly clojure.@lang.Var ReferVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("refer")));

  public RequireAndRefer()
  {
  }

  public override object invoke()
  {
    // Pushes an empty binding frame so refer and require run inside their own frame; the finally
    // block pops it, which keeps the frame stack balanced even if require throws.
    clojure.@lang.Var.pushThreadBindings(clojure.@lang.PersistentArrayMap.EMPTY);
    try
    {
      ((clojure.@lang.IFn) ReferVar.getRawRoot()).invoke(clojure.@lang.Symbol.intern(null, "clojure.core"));
      // A single require call receives two libspec vectors, [nornerio.gd :as gd] and
      // [norsavel.game-protocols.game :as game], and its return value becomes this function's
      // result.
      return ((clojure.@lang.IFn) RequireVar.getRawRoot()).invoke(clojure.@lang.RT.vector(clojure.@lang.Symbol.intern(null, "nornerio.gd"), clojure.@lang.Keyword.intern(null, "as"), clojure.@lang.Symbol.intern(null, "gd")), clojure.@lang.RT.vector(clojure.@lang.Symbol.intern(null, "norsavel.game-protocols.game"), clojure.@lang.Keyword.intern(null, "as"), clojure.@lang.Symbol.intern(null, "game")));
    }
    finally
    {
      clojure.@lang.Var.popThreadBindings();
    }
  }

  /// <summary>
  /// Only zero-argument calls are accepted; any other count makes HasArity return false.
  /// </summary>
  public override bool HasArity(int fn)
  {
    if (fn != 0)
      return false;
    return true;
  }
}

public class TransactionOps: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Var ConjVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("conj")));
  private static readonly clojure.@lang.Var CommuteVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("commute")));
  private static readonly clojure.@lang.Var DerefVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("deref")));

  public TransactionOps()
  {
  }

  public override object invoke()
  {
    // Dereferencing the *loaded-libs* var yields the ref, and commute conj-es the namespace symbol
    // into it. commute works only inside a running transaction, so callers must invoke this within
    // one.
    return ((clojure.@lang.IFn) CommuteVar.getRawRoot()).invoke(((clojure.@lang.IFn) DerefVar.getRawRoot()).invoke(clojure.@lang.RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), clojure.@lang.Symbol.intern(null, "nornerio.gd-api"));
  }

  public override bool HasArity(int fn)
  {
    if (fn != 0)
      return false;
    return true;
  }
}

/// <summary>
/// Converts a keyword combination type into its map form.
/// </summary>
public class CombiStatsMerger: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Keyword CardsCountKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("cards-count")));
  private static readonly clojure.@lang.Keyword ConnectedTriplesKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("connected-triples")));
  private static readonly clojure.@lang.Keyword CombiTypeKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("combi-type")));
  private static readonly clojure.@lang.Keyword ConnectedPairsKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("connected-pairs")));
  private static readonly clojure.@lang.Var MergeVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("merge")));

  public CombiStatsMerger()
  {
  }

  /// <summary>
  /// The map form of a keyword combination type; connected pairs and connected triples also carry
  /// their 6 cards.
  /// </summary>
  public override object invoke(object combiType)
  {
    // Keywords are interned, so a reference comparison is enough to detect the two connected
    // kinds. Any other keyword gets null here and no :cards-count.
    object cardsCount = (combiType == (object) ConnectedPairsKey || combiType == (object) ConnectedTriplesKey) ? clojure.@lang.RT.mapUniqueKeys(CardsCountKey, 6L) : null;
    // merge ignores a null second map. For example, :connected-pairs gives {:combi-type
    // :connected-pairs, :cards-count 6}, while a keyword such as :other gives only {:combi-type
    // :other}.
    return ((clojure.@lang.IFn) MergeVar.getRawRoot()).invoke(clojure.@lang.RT.mapUniqueKeys(CombiTypeKey, combiType), cardsCount);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 1)
      return false;
    return true;
  }
}

/// <summary>
/// Converts the map form of a combination type back to its keyword by reading :combi-type.
/// </summary>
public class CombiTypeGetter: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Keyword CombiTypeKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("combi-type")));

  public CombiTypeGetter()
  {
  }

  public override object invoke(object gameType)
  {
    // The keyword is called as a function on the map, so a map without :combi-type yields null.
    return ((clojure.@lang.IFn) CombiTypeKey).invoke(gameType);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 1)
      return false;
    return true;
  }
}

/// <summary>
/// Applies f to the :combi-type of one value, accepting either a map or a seq of alternating keys
/// and values.
/// </summary>
public class CombiTypeUpdater: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Keyword CombiTypeKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("combi-type")));
  private static readonly clojure.@lang.Var SeqVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("seq")));
  private static readonly clojure.@lang.Var UpdateVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("update")));
  private static readonly clojure.@lang.Var SeqPredicateVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("seq?")));

  public CombiTypeUpdater()
  {
  }

  public override object invoke(object inputType, object f)
  {
    object isSeq = ((clojure.@lang.IFn) SeqPredicateVar.getRawRoot()).invoke(inputType);
    // A seq such as (:combi-type :x :cards c) is first turned into a hash map, which is how
    // Clojure keyword-argument destructuring works. Any other input, including a vector, is used
    // as it is.
    object gameType = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.@lang.PersistentHashMap.create(((clojure.@lang.ISeq) ((clojure.@lang.IFn) SeqVar.getRawRoot()).invoke(((clojure.@lang.ISeq) inputType)))) : inputType;
    object combiType = clojure.@lang.RT.get(gameType, CombiTypeKey);
    // Only a truthy :combi-type is rewritten; when it is missing, nil or false, the map comes back
    // unchanged. Example: {:combi-type :x} with f gives {:combi-type (f :x)}.
    return (combiType is bool ? (bool) combiType : combiType != null) ? ((clojure.@lang.IFn) UpdateVar.getRawRoot()).invoke(gameType, CombiTypeKey, f) : gameType;
  }

  public override bool HasArity(int fn)
  {
    if (fn != 2)
      return false;
    return true;
  }
}

/// <summary>
/// One-argument closure over f, used by MapCombiTypeUpdate. Value must be set before invoke, or
/// update-combi-type receives null as the function.
/// </summary>
public class CombiTypeUpdateFn: clojure.@lang.AFunction
{
  private static readonly clojure.@lang.Var UpdateCombiTypeVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("update-combi-type")));
  internal object Value;

  public CombiTypeUpdateFn()
  {
  }

  public override object invoke(object inputType)
  {
    // Goes through the update-combi-type var rather than calling CombiTypeUpdater directly, so
    // whatever that var currently holds is used.
    return ((clojure.@lang.IFn) UpdateCombiTypeVar.getRawRoot()).invoke(inputType, Value);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 1)
      return false;
    return true;
  }
}

/// <summary>
/// Rewrites the :combi-type of every element in a collection with the same f.
/// </summary>
public class MapCombiTypeUpdate: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Var MapVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("map")));
  private static readonly clojure.@lang.Var UpdateCombiTypeVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("update-combi-type")));

  public MapCombiTypeUpdate()
  {
  }

  public override object invoke(object inputTypes, object f)
  {
    // map is lazy, so f is not applied until the result is consumed, and the result is a sequence
    // even when inputTypes was a vector.
    return ((clojure.@lang.IFn) MapVar.getRawRoot()).invoke(new CombiTypeUpdateFn(){Value = f}, inputTypes);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 2)
      return false;
    return true;
  }
}

/// <summary>
/// Positional two-argument constructor for GdGame; invokeTyped returns the record type and invoke
/// returns it as an object.
/// </summary>
public class GdGameFactory: clojure.@lang.AFunction, Function<global::nornerio.gd_api.GdGame, object, object>
{

  public GdGameFactory()
  {
  }

  public global::nornerio.gd_api.GdGame invokeTyped(object state, object properties)
  {
    // A record built this way has no metadata, no extra keys and no cached hashes.
    return  new global::nornerio.gd_api.GdGame((object) state, (object) properties);
  }

  public override object invoke(object state, object properties)
  {
    return invokeTyped(state, properties);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 2)
      return false;
    return true;
  }
}

/// <summary>
/// Builds a GdGame from a map, splitting out :state and :properties through GdGame.create.
/// </summary>
public class GdGameFromMap: clojure.@lang.AFunction, Function<global::nornerio.gd_api.GdGame, object>
{
  private static readonly clojure.@lang.Var IntoVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("into")));
  private static readonly clojure.@lang.Var InstanceOfVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("instance?")));

  public GdGameFromMap()
  {
  }

  public global::nornerio.gd_api.GdGame invokeTyped(object map)
  {
    // A map that already implements MapEquivalence is passed through; anything else, such as a seq
    // of pairs, is poured into an empty map with into first. Input that into cannot handle throws
    // here.
    return  global::nornerio.gd_api.GdGame.create((clojure.@lang.IPersistentMap) (((map is clojure.@lang.MapEquivalence)) ? map : ((clojure.@lang.IFn) IntoVar.getRawRoot()).invoke(clojure.@lang.PersistentArrayMap.EMPTY, map)));
  }

  public override object invoke(object map)
  {
    return invokeTyped(map);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 1)
      return false;
    return true;
  }
}

/// <summary>
/// setup-game method for :gd. It builds the engine state from the :rules option and keeps all the
/// options as the game's properties.
/// </summary>
public class SetupGameFn: clojure.@lang.AFunction
{

  private static readonly clojure.@lang.Keyword RulesKey = ((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("rules")));
  private static readonly clojure.@lang.Var SetupVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd"), global::System.Convert.ToString("setup")));
  private static readonly clojure.@lang.Var SeqVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("seq")));
  private static readonly clojure.@lang.Var SeqPredicateVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("clojure.core"), global::System.Convert.ToString("seq?")));
  private static readonly clojure.@lang.Var GdGameCtorVar = ((clojure.@lang.Var) clojure.@lang.RT.var(global::System.Convert.ToString("nornerio.gd-api"), global::System.Convert.ToString("->GdGame")));

  public SetupGameFn()
  {
  }

  public override object invoke(object opts)
  {
    object isSeq = ((clojure.@lang.IFn) SeqPredicateVar.getRawRoot()).invoke(opts);
    // A seq of alternating keys and values is turned into a map, the same way as in
    // CombiTypeUpdater, so callers may pass either form.
    object options = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.@lang.PersistentHashMap.create(((clojure.@lang.ISeq) ((clojure.@lang.IFn) SeqVar.getRawRoot()).invoke(((clojure.@lang.ISeq) opts)))) : opts;
    object rules = clojure.@lang.RT.get(options, RulesKey);
    // A missing :rules entry passes null to nornerio.gd/setup.
    object state = ((clojure.@lang.IFn) SetupVar.getRawRoot()).invoke(rules);
    // The whole options map, not only :rules, becomes the properties of the new GdGame.
    return ((clojure.@lang.IFn) GdGameCtorVar.getRawRoot()).invoke(state, options);
  }

  public override bool HasArity(int fn)
  {
    if (fn != 1)
      return false;
    return true;
  }
}

namespace a
{
  public static class gd_api_expr_6
  {
    /// <summary>
    /// Adds SetupGameFn as the :gd dispatch method of the setup-game multimethod; registering again
    /// under :gd replaces the earlier method.
    /// </summary>
    public static void Register()
    {
      ((clojure.@lang.MultiFn) clojure.@lang.RT.var(global::System.Convert.ToString("norsavel.game-protocols.game"), global::System.Convert.ToString("setup-game")).getRawRoot()).addMethod(((clojure.@lang.Keyword) clojure.@lang.Keyword.intern((global::System.String) null, global::System.Convert.ToString("gd"))), ((clojure.@lang.IFn) new SetupGameFn()));
    }
  }

  public static class gd_api_expr_7
  {
    public static void eval()
    {
    }
  }
}
