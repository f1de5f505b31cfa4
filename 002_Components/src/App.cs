using Components.DataCenter;
using Nornerio.Bamboo.Debug;
using Nornerio.Bamboo.PubSub;
using Nornerio.Bamboo.UniReport;
using Nornerio.ClojureTool;

/// <summary>
/// The app's services, built by Common.AppController when the program starts and read by the parts
/// through this class.
/// </summary>
public static class App
{
    /// <summary>App-wide topics: actions, hyperlinks, game and network events.</summary>
    public static PubSub Topics;
    /// <summary>View models on their way to the views that show them.</summary>
    public static PubSub viewModelPubsub;
    public static UniReport uniReport;
    public static Logger logger;
    /// <summary>The Clojure client system: its context, events and listeners.</summary>
    public static ClojureSystem CljSystem;
    /// <summary>The signed-in user's data: the token the requests carry.</summary>
    public static DataBaseUpdater dataUpdater;
}
