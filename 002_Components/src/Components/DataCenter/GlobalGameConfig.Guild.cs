namespace Components.DataCenter
{
    public partial class GlobalGameConfig
    {
        public partial class AppConfig
        {
            public readonly SubConfig SubConfig = new SubConfig();
        }

        /// <summary>Addresses of the app's pages; an address not configured is null.</summary>
        public class SubConfig
        {
            public string teamHelpUrl;
            public string teamAgreementUrl;
        }
    }
}
