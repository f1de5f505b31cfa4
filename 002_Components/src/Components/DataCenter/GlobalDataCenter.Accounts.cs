using System.Collections.Generic;
using Nornerio.CoreData.Prop;

namespace Components.DataCenter
{
    public partial class GlobalDataCenter
    {
        /// <summary>The props the app has fetched, by id.</summary>
        public readonly Dictionary<string, Property> Properties = new Dictionary<string, Property>();

        /// <summary>The seeds the app has fetched, by id.</summary>
        public readonly Dictionary<string, PropertySeed> Seeds = new Dictionary<string, PropertySeed>();

        /// <summary>The app's configuration as the delivery gives it.</summary>
        public readonly GlobalGameConfig gameConfig = new GlobalGameConfig();

        /// <summary>The device the app runs on.</summary>
        public readonly DeviceInfo deviceInfo = new DeviceInfo();
    }
}
