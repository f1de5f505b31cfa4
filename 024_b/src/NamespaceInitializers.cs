/*
 * Fills the runtime's table of namespace initializers, keyed by full namespace name, so that a
 * require of any name below can find the code that defines it. Register only stores delegates and
 * runs no initializer itself. The order of the Add calls does not decide load order, because
 * loading follows the requires inside each initializer. Register must therefore run before the
 * first require of any of these names. One class can serve several namespaces through separate
 * methods, as ClientSystemMapsBootstrap and SyncSourcesBootstrap do, and each method still loads
 * its own namespace alone.
 */
using System;
using clojure.lang;

/// <summary>
/// The program's table of namespace initializers: clojure.core/require runs a namespace's
/// initializer from here when that namespace is not loaded yet.
/// </summary>
public static class NamespaceInitializers
{
    /// <summary>
    /// Each entry pairs an exact namespace name with a parameterless initializer. A parent and its
    /// child, such as nornerio.perform and nornerio.perform.core, are independent keys, so entering
    /// one does not cover the other.
    /// </summary>
    public static void Register()
    {
        // Rules engines and the game protocol.
        Add("norsavel.game-protocols.game", GameProtocolsInitializer.Initialize);
        Add("norsavel.poker-utils.card", PokerUtilsCardInitializer.Initialize);
        Add("norsavel.poker-utils.combination.onmap", OnmapInitializer.Initialize);
        Add("norsavel.poker-utils.combination.rank", PokerRankInitializer.Initialize);
        Add("norsavel.poker-utils.combination", PokerCombinationInitializer.Initialize);
        Add("norsavel.big-two.combination.rank", CombinationRuleLoader.Initialize);
        Add("norsavel.big-two.combination.type", BTCombinationTypeInitializer.Initialize);
        Add("norsavel.big-two.utils", BigTwoUtilsInitializer.Initialize);
        Add("norsavel.big-two.combination", BTCombinationInitializer.Initialize);
        Add("norsavel.big-two.state", BTGameStateInitializer.Initialize);
        Add("norsavel.big-two", BigTwoInitializer.Initialize);
        Add("norsavel.big-two-api", ApiInitializer.Initialize);
        Add("norsavel.big-two.specs.utils", BigTwoSpecsUtilsInitializer.Initialize);
        Add("norsavel.big-two.specs.generators", BigTwoGeneratorsInitializer.Initialize);
        Add("nornerio.gd.rulesets", RulesetBootstrap.Initialize);
        Add("nornerio.gd.combination.strength", StrengthBootstrap.Initialize);
        Add("nornerio.gd.combination", CombinationBootstrap.Initialize);
        Add("nornerio.gd.core", GdCoreBootstrap.Initialize);
        Add("nornerio.gd.score", GdScoreBootstrap.Initialize);
        Add("nornerio.gd", GdBootstrap.Initialize);
        Add("nornerio.gd-api", Bootstrap.Initialize);

        // Meta-game.
        Add("norsavel.meta-game.utils", MetaGameUtilsBootstrap.Initialize);
        Add("norsavel.meta-game.score.core", ScoreCoreBootstrap.Initialize);
        Add("norsavel.meta-game.core", GameBootstrap.Initialize);

        // Game sync: games and records to text and back.
        Add("nornerio.sync-game.utils", SyncGameUtilsInitializer.Initialize);
        Add("nornerio.sync-game.impl", SyncGameImplInitializer.Initialize);
        Add("nornerio.sync-game", GameSyncInitializer.Initialize);

        // Client, perform and data-sync.
        Add("nornerio.perform.core", Startup.Initialize);
        Add("nornerio.perform.timeline", TimelineLoader.Initialize);
        Add("nornerio.integrated-client.design.game.game-flow.game-finish", GameFinishBootstrap.Initialize);

        // The client system: loop-frame, its db context, hyperlinks, performs and timers.
        Add("nornerio.loop-frame", LoopFrameBootstrap.Initialize);
        Add("nornerio.client.db-context", DbContextBootstrap.Initialize);
        Add("nornerio.hyperlink", NornerioHyperlinkBootstrap.Initialize);
        Add("nornerio.card-game.hyperlink-opener", HyperlinkOpenerBootstrap.Initialize);
        Add("nornerio.perform.timer", TimerBootstrap.Initialize);
        Add("nornerio.perform.hyperlink-opener", HyperlinkBootstrap.Initialize);
        Add("nornerio.perform", PerformBootstrap.Initialize);
        // From here ClientSystemMapsBootstrap gives one method per namespace, so requiring
        // nornerio.indexer runs only Indexer and not the other render or game entries.
        Add("nornerio.indexer", ClientSystemMapsBootstrap.Indexer);
        Add("nornerio.client.entity-render", ClientSystemMapsBootstrap.EntityRender);
        Add("nornerio.integrated-client.render-root", ClientSystemMapsBootstrap.RenderRoot);
        Add("nornerio.integrated-client.game-perform", ClientSystemMapsBootstrap.GamePerform);
        Add("nornerio.integrated-client.legacy-game", ClientSystemMapsBootstrap.LegacyGame);
        Add("nornerio.dynamic-ui", ClientSystemMapsBootstrap.DynamicUi);
        Add("nornerio.data-sync.effect.request", EffectBootstrap.Initialize);
        Add("nornerio.data-sync.effect.protocol", SyncProtocolBootstrap.Initialize);
        Add("nornerio.data-sync.effect", EffectInitializer.Initialize);
        Add("nornerio.data-sync", DataSyncBootstrap.Initialize);
        Add("nornerio.card-game", CardGameBootstrap.Initialize);
        // The sync sources likewise share one class, with one initializer method per source
        // namespace.
        Add("nornerio.data-sync.sync-source.game-server", SyncSourcesBootstrap.GameServer);
        Add("nornerio.data-sync.sync-source.game", SyncSourcesBootstrap.Game);
        Add("nornerio.data-sync.sync-source.game-sse", SyncSourcesBootstrap.GameSse);
        Add("nornerio.data-sync.sync-source.report", SyncSourcesBootstrap.Report);
        Add("nornerio.data-sync.sync-source.game-server-list", SyncSourcesBootstrap.GameServerList);
        Add("nornerio.integrated-client", ClientStartup.Initialize);

        // Design: the seat / view-index mapping of the shown game.
        Add("nornerio.integrated-client.design.game.position", PositionBootstrap.Initialize);
        Add("nornerio.integrated-client.design.game.game-flow", GameFlowBootstrap.Initialize);
        Add("nornerio.integrated-client.design", DesignBootstrap.Initialize);

        // The game entrance's design (the entrance list, the queue).
        Add("nornerio.integrated-client.design.game.entrance", EntranceBootstrap.Initialize);

        // Data sync: the directly delivered SSE events.
        Add("nornerio.data-sync.sync-source.basic-sse", SyncSourceBootstrap.Initialize);

        // Prop engine.
        Add("nornerio.prop.core", PropCoreBootstrap.Initialize);
        Add("nornerio.prop.db", PropDbBootstrap.Initialize);
        Add("nornerio.prop.model", PropModelBootstrap.Initialize);
        Add("nornerio.prop.effect.impl", PropEffectImplBootstrap.Initialize);
        Add("nornerio.prop.operations", PropOperationsBootstrap.Initialize);
        // The namespace nornerio.prop goes to ExpressionRunner.Initialize rather than to a class
        // named after it; the five prop sub-namespaces above it have their own entries.
        Add("nornerio.prop", ExpressionRunner.Initialize);

        // Event-stream apps.
        Add("nornerio.event.processor", EventProcessorBootstrap.Initialize);
        Add("nornerio.event.state", EventStateBootstrap.Initialize);
        Add("nornerio.event", EventBootstrap.Initialize);
    }

    /// <summary>
    /// Writes through the table's indexer, keyed by the exact string. A name that differs in any
    /// character, such as a dropped segment, is a different key and leaves the real namespace
    /// without an initializer.
    /// </summary>
    static void Add(string ns, Action initializer) => RT.NamespaceInitializers[ns] = initializer;
}
