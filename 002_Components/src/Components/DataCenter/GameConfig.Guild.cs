namespace Components.DataCenter
{
    /// <summary>The app's configuration (App.database.gameConfig).</summary>
    public partial class GameConfig
    {
        public AppConfig App = new AppConfig();
    }

    /// <summary>The configuration of the app as delivered.</summary>
    public partial class AppConfig
    {
        public SubConfig SubConfig = new SubConfig();
    }

    /// <summary>Addresses of the app's pages; an address not configured is null.</summary>
    public partial class SubConfig
    {
        public string teamHelpUrl;
        public string teamAgreementUrl;
    }
}
