using Components.Extend;

namespace Components.DataCenter
{
    /// <summary>
    /// The app's configuration (App.database.gameConfig). Partial: each part adds the settings it reads.
    /// </summary>
    public partial class GlobalGameConfig
    {
        public readonly AppConfig App = new AppConfig();

        /// <summary>What the app is and how it is delivered.</summary>
        public partial class AppConfig
        {
            public AppType AppType = AppType.Integrated;
            public AppDeliveryChannel AppDeliveryChannel = AppDeliveryChannel.Official;
            public readonly DeliveryConfig AppDeliveryConfig = new DeliveryConfig();
        }

        /// <summary>What the delivery allows; this build allows binding a phone and a WeChat account.</summary>
        public partial class DeliveryConfig
        {
            public bool CanBindPhone = true;
            public bool CanBindWeChat = true;
        }
    }
}
