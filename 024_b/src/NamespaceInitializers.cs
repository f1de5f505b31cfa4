using System;
using clojure.lang;

/// <summary>
/// The program's table of namespace initializers: clojure.core/require runs a namespace's
/// initializer from here when that namespace is not loaded yet.
/// </summary>
public static class NamespaceInitializers
{
    public static void Register()
    {
        // Rules engines and the game protocol.

        // Meta-game.

        // Client, perform and data-sync.
        Add("nornerio.perform.core", Startup.Initialize);
        Add("nornerio.perform.timeline", TimelineLoader.Initialize);
        Add("nornerio.integrated-client.design.game.game-flow.game-finish", GameFinishBootstrap.Initialize);
    }

    static void Add(string ns, Action initializer) => RT.NamespaceInitializers[ns] = initializer;
}
