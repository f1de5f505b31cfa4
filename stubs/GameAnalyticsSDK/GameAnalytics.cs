// Stand-in for the GameAnalytics SDK: the events go to the Unity log and nowhere outside.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>Whether a resource event gains (Source) or spends (Sink) the currency.</summary>
    public enum GAResourceFlowType { Undefined = 0, Source = 1, Sink = 2 }

    public static class GameAnalytics
    {
        /// <summary>An event named by its parts separated by ':'.</summary>
        public static void NewDesignEvent(string eventName) => Debug.Log("analytics: " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => Debug.Log($"analytics: {eventName} = {eventValue}");

        /// <summary>An amount of a currency gained or spent, by the item type and id it was for.</summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) =>
            Debug.Log($"analytics: {flowType}:{currency}:{itemType}:{itemId} = {amount}");
    }
}
