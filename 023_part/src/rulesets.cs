/*
 * Brings a rulesets namespace into the Clojure runtime and turns per-hand options into a full
 * rules map. Each function class resolves the Clojure vars it needs once, in its static
 * constructor, and reads their root values on each call, so those vars must be bound by the time
 * invoke runs, not when the class loads. The loader refers clojure.core and requires the card
 * namespace as card inside its own thread-binding frame. The updater adds the rulesets symbol to
 * *loaded-libs*. CampaignSetupFunction merges defaults, options and derived values into one map
 * per hand.
 */
using clojure.lang;
using System.Security.Permissions;

/// <summary>
/// Evaluates five expression objects one after another in the order written; nothing is returned,
/// and an exception from any eval stops the ones after it.
/// </summary>
public static class RulesetBootstrap
{
    public static void Initialize()
    {
        a.gd_expr_0.eval();
        a.gd.rulesets_expr_0.eval();
        a.gd.rulesets_expr_1.eval();
        a.gd.rulesets_expr_2.eval();
        a.gd.rulesets_expr_3.eval();
    }
}

public class RulesetsNamespaceLoader : AFunction
{
    /// <summary>
    /// Looked up by name once; invoke reads the root at call time, so a later change to the root is
    /// picked up.
    /// </summary>
    internal static Var RequireVar;

    internal static Var ReferVar;

    static RulesetsNamespaceLoader()
    {
        RulesetsNamespaceLoader.RequireVar = RT.var("clojure.core", "require");
        RulesetsNamespaceLoader.ReferVar = RT.var("clojure.core", "refer");
    }

    public RulesetsNamespaceLoader()
    {
    }

    public override object invoke()
    {
        // The empty frame gives the loader's calls their own binding frame; the finally pops it
        // even when refer or require throws, keeping push and pop paired on this thread.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Requiring [norsavel.poker-utils.card :as card] loads the namespace whose vars
            // CampaignSetupFunction looks up, and the require result is what invoke returns.
            return ((IFn)RequireVar.getRawRoot()).invoke(RT.vector(Symbol.intern(null, "norsavel.poker-utils.card"), Keyword.intern(null, "as"), Symbol.intern(null, "card")));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }

    /// <summary>
    /// Only the zero-argument call is supported, matching invoke().
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }
        return true;
    }
}

public class RulesetsRefUpdater : AFunction
{
    internal static Var ConjVar;

    internal static Var CommuteVar;

    internal static Var DerefVar;

    static RulesetsRefUpdater()
    {
        RulesetsRefUpdater.ConjVar = RT.var("clojure.core", "conj");
        RulesetsRefUpdater.CommuteVar = RT.var("clojure.core", "commute");
        RulesetsRefUpdater.DerefVar = RT.var("clojure.core", "deref");
    }

    public RulesetsRefUpdater()
    {
    }

    public override object invoke()
    {
        // Dereferencing the *loaded-libs* var yields the ref it holds, and commute applies conj to
        // that ref with the rulesets symbol; because the ref holds a set, adding a name already
        // present leaves it unchanged.
        return ((IFn)CommuteVar.getRawRoot()).invoke(((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Symbol.intern(null, "nornerio.gd.rulesets"));
    }

    public override bool HasArity(int arity)
    {
        if (arity != 0)
        {
            return false;
        }
        return true;
    }
}

public class CampaignSetupFunction : AFunction
{
    internal static Keyword CustomStrCardsKey;

    internal static Keyword CampsLevelKey;

    internal static Keyword DeckKey;

    internal static Keyword LegalLevelNumsKey;

    internal static Keyword RandLevelKey;

    internal static Keyword CurrCampKey;

    /// <summary>
    /// This is the keyword :2, used as the get-in fallback level, not the number 2.
    /// </summary>
    internal static Keyword TwoKey;

    internal static Keyword RandCardIdKey;

    internal static Keyword FlopKey;

    internal static Keyword ProgressKey;

    internal static Keyword LevelCardNumKey;

    internal static Var StrToCardsVar;

    internal static Var NotVar;

    internal static Var SeqVar;

    internal static Var AllDecksVar;

    internal static Var DefaultLegalLevelNumsVar;

    internal static Var IsSeqVar;

    internal static Var ShuffleVar;

    internal static Var StrVar;

    internal static Var DefaultRulesVar;

    internal static Var GetInVar;

    internal static Var MergeVar;

    internal static Var FirstVar;

    static CampaignSetupFunction()
    {
        CampaignSetupFunction.CustomStrCardsKey = Keyword.intern(null, "custom-str-cards");
        CampaignSetupFunction.CampsLevelKey = Keyword.intern(null, "camps-level");
        CampaignSetupFunction.DeckKey = Keyword.intern(null, "deck");
        CampaignSetupFunction.LegalLevelNumsKey = Keyword.intern(null, "legal-level-nums");
        CampaignSetupFunction.RandLevelKey = Keyword.intern(null, "rand-level?");
        CampaignSetupFunction.CurrCampKey = Keyword.intern(null, "curr-camp");
        CampaignSetupFunction.TwoKey = Keyword.intern(null, "2");
        CampaignSetupFunction.RandCardIdKey = Keyword.intern(null, "rand-card-id?");
        CampaignSetupFunction.FlopKey = Keyword.intern(null, "flop?");
        CampaignSetupFunction.ProgressKey = Keyword.intern(null, "progress");
        CampaignSetupFunction.LevelCardNumKey = Keyword.intern(null, "level-card-num");
        // These vars live in norsavel.poker-utils.card, which has to be loaded before the function
        // runs, or dereferencing them fails on an unbound var.
        CampaignSetupFunction.StrToCardsVar = RT.var("norsavel.poker-utils.card", "str->cards");
        CampaignSetupFunction.NotVar = RT.var("clojure.core", "not");
        CampaignSetupFunction.SeqVar = RT.var("clojure.core", "seq");
        CampaignSetupFunction.AllDecksVar = RT.var("norsavel.poker-utils.card", "all-decks");
        // Resolved by name in nornerio.gd.rulesets, so Initialize has to have run first for these
        // defaults to be bound.
        CampaignSetupFunction.DefaultLegalLevelNumsVar = RT.var("nornerio.gd.rulesets", "default-legal-level-nums");
        CampaignSetupFunction.IsSeqVar = RT.var("clojure.core", "seq?");
        CampaignSetupFunction.ShuffleVar = RT.var("clojure.core", "shuffle");
        CampaignSetupFunction.StrVar = RT.var("clojure.core", "str");
        CampaignSetupFunction.DefaultRulesVar = RT.var("nornerio.gd.rulesets", "default-rules");
        CampaignSetupFunction.GetInVar = RT.var("clojure.core", "get-in");
        CampaignSetupFunction.MergeVar = RT.var("clojure.core", "merge");
        CampaignSetupFunction.FirstVar = RT.var("clojure.core", "first");
    }

    public CampaignSetupFunction()
    {
    }

    /// <summary>
    /// Rules for one hand: default-rules, then the first-hand flop flag, then the given options,
    /// then the computed :legal-level-nums, :deck, :curr-camp and :level-card-num. The deck comes
    /// from :custom-str-cards when given, else from :deck, else two fresh decks. The level is the
    /// given :level-card-num, a random legal level with :rand-level?, or the current camp's level
    /// in :progress (:2 on the first hand).
    /// </summary>
    public override object invoke(object opts)
    {
        // A seq of alternating keys and values becomes a hash map, e.g. (:deck d :rand-level?
        // true) gives {:deck d, :rand-level? true}; a map or nil is used unchanged.
        object isSeq = ((IFn)IsSeqVar.getRawRoot()).invoke(opts);
        object optsMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)((IFn)SeqVar.getRawRoot()).invoke((ISeq)opts)) : opts;
        object progress = RT.get(optsMap, ProgressKey);
        // firstHand is true when progress is nil or empty, e.g. {} gives :flop? true; a progress
        // map with any entry gives false.
        object firstHand = ((IFn)NotVar.getRawRoot()).invoke(((IFn)SeqVar.getRawRoot()).invoke(progress));
        // merge lets later maps win, so an explicit :flop? in the options beats the derived flag,
        // and both beat default-rules.
        object rules = ((IFn)MergeVar.getRawRoot()).invoke(DefaultRulesVar.getRawRoot(), RT.mapUniqueKeys(FlopKey, firstHand), optsMap);
        object customStrCards = RT.get(rules, CustomStrCardsKey);
        // The ?? falls back only on null, so a false or empty :legal-level-nums from the rules is
        // kept as it is.
        object legalLevelNums = RT.get(rules, LegalLevelNumsKey) ?? DefaultLegalLevelNumsVar.getRawRoot();
        object currCamp = RT.get(progress, CurrCampKey);
        // An empty :custom-str-cards or :deck counts as absent because seq of an empty collection
        // is nil; custom cards go through str before they are parsed.
        object deck = ((IFn)SeqVar.getRawRoot()).invoke(customStrCards) != null
            ? ((IFn)StrToCardsVar.getRawRoot()).invoke(((IFn)StrVar.getRawRoot()).invoke(customStrCards))
            : (((IFn)SeqVar.getRawRoot()).invoke(RT.get(rules, DeckKey)) != null ? RT.get(rules, DeckKey) : ((IFn)AllDecksVar.getRawRoot()).invoke(2L));
        if (RT.booleanCast(RT.get(rules, RandCardIdKey)))
        {
            // The card ids are dealt out again at random, so an id tells nothing about its card.
            object[] cards = RT.seqToArray(RT.seq(deck));
            // Ids are read in card order and shuffled as one vector, so the same ids are handed
            // back, one per card; shuffle keeps the count, so ids does not run out before the loop
            // ends.
            ISeq ids = RT.seq(((IFn)ShuffleVar.getRawRoot()).invoke(PersistentVector.create(System.Array.ConvertAll(cards, c => RT.get(c, Keyword.intern(null, "id"))))));
            for (int i = 0; i < cards.Length; i++, ids = ids.next()) cards[i] = RT.assoc(cards[i], Keyword.intern(null, "id"), ids.first());
            // The deck becomes a vector here, whatever shape it had before.
            deck = PersistentVector.create(cards);
        }
        // With no :progress, currCamp is nil and the path [:camps-level nil] is absent, so get-in
        // returns the fallback; with :rand-level? and an empty legal list, first returns nil.
        object levelCardNum = RT.get(rules, LevelCardNumKey)
            ?? (RT.booleanCast(RT.get(rules, RandLevelKey))
                ? ((IFn)FirstVar.getRawRoot()).invoke(((IFn)ShuffleVar.getRawRoot()).invoke(legalLevelNums))
                : ((IFn)GetInVar.getRawRoot()).invoke(progress, RT.vector(CampsLevelKey, currCamp), TwoKey));
        // This last merge overwrites same-named keys in rules, so the returned map holds the
        // resolved deck, camp and level rather than the raw option values.
        return ((IFn)MergeVar.getRawRoot()).invoke(rules, RT.mapUniqueKeys(LegalLevelNumsKey, legalLevelNums, DeckKey, deck, CurrCampKey, currCamp, LevelCardNumKey, levelCardNum));
    }

    /// <summary>
    /// Only one-argument calls are accepted, the argument being the options map or seq.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}
