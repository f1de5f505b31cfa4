using GameAnalyticsSDK;

public partial class GA
{
    public static class Resource
    {
        /// <summary>The currencies the resource events count: wuxing, gem.</summary>
        public enum ResourceCurrency
        {
            wx,
            gem,
        }
    }

    /// <summary>An amount of a currency gained or spent, for an item type and id.</summary>
    public static void Report(GAResourceFlowType flowType, string itemType, string itemId, long amount, Resource.ResourceCurrency currency) =>
        GameAnalytics.NewResourceEvent(flowType, currency.ToString(), amount, itemType, itemId);
}
