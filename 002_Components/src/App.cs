using Common;
using Components;
using Components.Audio;
using Components.DataCenter;
using Components.GlobalScene;
using Components.HyperlinkOpeners;
using Components.WorldInput;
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

    /// <summary>The signed-in user and the app's state.</summary>
    public static GlobalDataCenter database;
    /// <summary>Fetches what the database lacks from the servers.</summary>
    public static DataBaseUpdater dataUpdater;
    /// <summary>The controller of each loaded scene.</summary>
    public static ControllerHub controllerHub;
    public static SceneLoader SceneLoader;
    public static AudioPlayer audioPlayer;
    public static AudioManager AudioManager;
    public static Components.Update.UpdateController VersionUpdate;
    public static WorldInputManager WorldInputManager;
    /// <summary>The controller of the GlobalDefault scene while it is loaded.</summary>
    public static GlobalSceneController GlobalSceneCtrler;
    public static GameLoader GameLoader;
    public static HyperlinkOpenerHub openerHub;
    public static GameArchive gameArchive;
    /// <summary>The same object as AppController.Instance.</summary>
    public static AppController appController;
}
